using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Plays a random mp3 from DirectoryToRead in place of the camera music when own music is on.
/// </summary>
public class personalMusic : MonoBehaviour {
	
	private AudioSource cameraAudio;
	public string DirectoryToRead = "/storage/sdcard0/Music/";

	List<string> allAudioFiles = new List<string>();

	void Awake () {
		cameraAudio = Camera.main.GetComponent<AudioSource>();
	}
	void Start () {
		if (GameState.gs.ownMusic == 0) {
			MNP.HidePreloader();
			// Own music is off, so the preloader is hidden and this component is removed.
			Destroy(this);
		} else {
			// Disables this component once own music is on, so it does not run again.
			GetComponent<personalMusic>().enabled=false;
			if(Directory.Exists(DirectoryToRead)){
				DirectoryInfo dir = new DirectoryInfo(DirectoryToRead);
				FileInfo[] info = dir.GetFiles("*.mp3");
				if(info.Length==0){
					if(GameState.gs.lan==0){
						new MobileNativeMessage("Error", "No se ha encontrado ningún archivo de audio en la carpeta 'Music'.");
					}else{
						new MobileNativeMessage("Error", "You don't have any music file inside the 'Music' folder.");
					}
					// Returns with the camera music still playing and with no preloader shown.
					return;
				}
				if(cameraAudio.isPlaying){
					cameraAudio.Stop();
				}
				MNP.ShowPreloader("Cargando Música", "Cargando...");
				if (info.Length > 0) {
					foreach (FileInfo f in info) { 	
						allAudioFiles.Add (f.FullName);
					}
					// Random.Range with ints excludes its upper bound, so the index stays within 0
					// to Length-1.
					StartCoroutine(loadFile(allAudioFiles[UnityEngine.Random.Range(0, info.Length)]));
				}
			}
		}
	}


	IEnumerator loadFile(string path) { 
		WWW www = new WWW("file://" + path);
		AudioClip myAudioClip=www.audioClip;
		// Yields on the request until the streamed clip reports it is ready; a failed request
		// brings the camera music back and hides the preloader.
		while (!myAudioClip.isReadyToPlay) {
			if (www.error != null) {
				cameraAudio.Play();
				MNP.HidePreloader();
				yield break;
			}
			yield return www;
		}
		AudioClip clip =www.GetAudioClip(false);
		// Splits on either slash, so the clip name is the file name.
		string[] parts = path.Split('\\', '/');
		clip.name=parts[parts.Length-1];
		cameraAudio.Stop();
		cameraAudio.clip = clip;  
		cameraAudio.audio.Play ();
		MNP.HidePreloader();
	}
}
