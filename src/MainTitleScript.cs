/*
 * Runs the title screen. On start it loads saved state into the shared GameState.gs object, asks
 * the social platform to sign in if needed, and hides a visible Tappx banner. If a language is
 * already stored, it also shows the upgrade object on 41 of every 100 launches. Each frame it
 * reapplies the menu labels in the saved language and swaps the cup and user icons by sign-in
 * state. A mouse press becomes a raycast, and the hit collider's name picks the action. Language
 * choices write to GameState and are stored with Guardar, scene changes go through the delayed
 * loadLevel coroutine, and quitting asks for confirmation in a native dialog first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;

public class mainTitleScript : MonoBehaviour
{
    public AudioClip[] sounds;
    public GameObject[] pcElements;
    public GameObject options,guiObjects,lan0,lan1,adMobPubli,upgrade;
    public SpriteRenderer cupSprite;
    public SpriteRenderer userSprite;
    public Sprite[] Cup;
    public Sprite[] User;
    public EasyFontTextMesh games,play,option,exit;
    public Animator blackScreen;

    private AdmobVNTIS_Interstitial interAd;
    /// <summary>
    /// Labels in the order games, play, options, exit; changeLanguage reads indices 0 to 3 by
    /// position, so both arrays must keep this order and at least four entries.
    /// </summary>
    private string[] es = {"Más juegos","Jugar","Opciones","Salir"};
    private string[] en= {"More Games","Play","Options","Exit"};

    void Start ()
    {
      // Loads saved state before anything below reads remindLan or any other GameState field.
      GameState.gs.Cargar();

      if(!Social.localUser.authenticated)
      {
        // The sign-in result is ignored; Update re-reads authenticated every frame to pick the
        // icons, so a later success shows without extra handling.
        Social.localUser.Authenticate((bool success) => {});
      }

      if(TappxManagerUnity.instance.isBannerVisible())
        TappxManagerUnity.instance.hide();

      // Integer Random.Range excludes its upper bound, so the roll is 0 to 99 and passes for 41
      // values; remindLan of 1 means a language was already chosen.
      if(Random.Range(0,100)<=40&&GameState.gs.remindLan==1)
      {
        upgrade.SetActive(true);
      }
    }

    void Update ()
    {
      // Runs every frame, so the labels follow any change to GameState.gs.lan, including one made
      // by the language buttons below.
      changeLanguage();
      // Once a language is stored, the menu stays shown and both language pickers stay hidden
      // every frame, whatever state the scene started in.
      if(GameState.gs.remindLan==1)
      {
        guiObjects.SetActive(true);
        lan0.SetActive(false);
        lan1.SetActive(false);
      }

      // Find skips inactive objects, so after the particle object is switched off this block no
      // longer finds it and stops running.
      if(GameObject.Find("particle1")!=null)
      {
        if(GameState.gs.disablePart==1)
        {
          GameObject.Find("particle1").SetActive(false);
        }
      }

      // Index 0 of Cup and User is the signed-in icon and index 1 the signed-out one.
      cupSprite.sprite= (Social.localUser.authenticated)?Cup[0]:Cup[1];
      userSprite.sprite = (Social.localUser.authenticated)?User[0]:User[1];

        // Matching is by substring on the collider name, and the checks are not exclusive; the
        // language buttons match their whole names, since "games" also contains "es".
        if(Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // This is a 3D physics raycast, so only objects with 3D colliders respond to taps.
            if (Physics.Raycast(ray, out hit))
            {
                string collider = hit.collider.name;
                if(collider.Contains("play"))
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  // The coroutine waits a quarter second before loading, which gives the click
                  // sound time to start.
                  StartCoroutine(loadLevel("ChooseLevel"));
                }
                if(collider == "es")
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  // lan 0 selects the es labels and the Spanish dialog; any other value falls to
                  // English.
                  GameState.gs.lan=0;
                  guiObjects.SetActive(true);
                  lan0.SetActive(false);
                  lan1.SetActive(false);
                  // Called here so the labels switch in the same frame; Guardar then stores both
                  // lan and remindLan for the next launch.
                  changeLanguage();
                  GameState.gs.remindLan=1;
                  GameState.gs.Guardar();
                }
                if(collider == "en")
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  GameState.gs.lan=1;
                  guiObjects.SetActive(true);
                  lan0.SetActive(false);
                  lan1.SetActive(false);
                  changeLanguage();
                  GameState.gs.remindLan=1;
                  GameState.gs.Guardar();
                }
                if(collider.Contains("cup"))
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  // The cast assumes the active social platform is Google Play Games; a signed-out
                  // player is asked to sign in instead.
                  if(Social.localUser.authenticated)
                  {
                    (Social.Active as GooglePlayGames.PlayGamesPlatform).ShowAchievementsUI();
                  }
                  else
                  {
                      Social.localUser.Authenticate((bool success) => {});
                  }
                }
                if(collider.Contains("user"))
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  if(Social.localUser.authenticated)
                  {
                    Social.ShowLeaderboardUI();
                  }
                  else
                  {
                      Social.localUser.Authenticate((bool success) => {});
                  }
                }
                if(collider.Contains("exit"))
                {
                  exitAPP();
                }
                if(collider.Contains("games"))
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  Application.OpenURL("https://play.google.com/store/apps/developer?id=Prilerio+lab");
                }
                if(collider.Contains("facebook"))
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  Application.OpenURL("https://www.facebook.com/cobirun");
                }
                if(collider.Contains("options"))
                {
                  AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
                  StartCoroutine(loadLevel("options"));
                }
            }
        }
        // On Android the back button arrives as Escape, so back asks before quitting instead of
        // closing at once.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
          exitAPP();
        }
    }

    /// <summary>
    /// Only opens the dialog. The app quits later, in OnDialogClose, and only if the player
    /// confirms. It plays sounds[1], where menu taps use sounds[0].
    /// </summary>
    private void exitAPP()
    {
      AudioSource.PlayClipAtPoint(sounds[1], Camera.main.transform.position);
      if(GameState.gs.lan== 0)
      {
        MobileNativeDialog dialog = new MobileNativeDialog("Salir", "¿Estás seguro de que quieres salir del juego?", "Sí", "No");
        dialog.OnComplete += OnDialogClose;
      }else
      {
        MobileNativeDialog dialog = new MobileNativeDialog("Exit", "Are you sure you want to quit the game ?", "Yes", "No");
        dialog.OnComplete += OnDialogClose;
      }
    }
    /// <summary>
    /// Any result other than YES leaves the player on the title screen.
    /// </summary>
    private void OnDialogClose(MNDialogResult result)
    {
        switch(result)
        {
          case MNDialogResult.YES:
            Application.Quit();
            break;
        }
    }

    private void changeLanguage()
    {
        if(GameState.gs.lan==0)
        {
          games.Text=es[0];
          play.Text=es[1];
          option.Text=es[2];
          exit.Text=es[3];
        }else
        {
          games.Text=en[0];
          play.Text=en[1];
          option.Text=en[2];
          exit.Text=en[3];
        }
    }

    /// <summary>
    /// If the scene cannot be loaded, nothing happens and no message is shown.
    /// </summary>
    private IEnumerator loadLevel(string l)
    {
        yield return new WaitForSeconds(0.25f);

        if(Application.CanStreamedLevelBeLoaded(l))
        {
            Application.LoadLevel(l);
        }
    }
}
