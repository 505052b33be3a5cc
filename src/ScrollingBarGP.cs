/*
 * Runs a character picker that scrolls sideways. The whole strip is this transform, and it moves
 * by scrollMovement per step, while currentScreen and GameState.gs.lastSelectedGuineaPig track the
 * centred character. updateLevelsProgress rebuilds guineaPigsProgress from the GameState unlock
 * flags: 0 is locked and buyable, 1 is owned, and 2 is PRO-only. It also adds or removes a
 * _disable suffix on each character object's name. The tap handler reads that suffix to decide
 * between starting a level and opening the buy box. A purchase deducts guineaPigPrice from
 * puntuacionItems, sets the unlock flag through buyGuineaPig, refreshes the labels and saves. The
 * isClicked and boxIsOpen flags keep taps from overlapping while a load or the buy box is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;

public class ScrollingBarGP : MonoBehaviour
{
    public AudioClip[] sounds;
    /// <summary>
    /// Index of the centred character, 0 to guineaPigs.Length-1; it also indexes guineaPigsProgress
    /// and is the argument to guineaPigPrice.
    /// </summary>
    [HideInInspector]
    public int currentScreen;
    /// <summary>
    /// Distance the strip moves per step; Start shifts by the saved index times this, e.g. index 3
    /// gives -28.8 along x.
    /// </summary>
    public float scrollMovement = 9.6f;
    public GameObject[] guineaPigs;
    /// <summary>
    /// Rebuilt from scratch by updateLevelsProgress with eleven entries in strip order; the loops
    /// there index it from 0 to guineaPigs.Length-1.
    /// </summary>
    [HideInInspector]
    public List<int> guineaPigsProgress = new List<int>();
    public GameObject[] pcElements;
    public GameObject left,right,buyBox;
    public EasyFontTextMesh lives,items,back,topText;
    public SpriteRenderer cupSprite;
    public SpriteRenderer userSprite;
    public Sprite[] Cup;
    public Sprite[] User;

    /// <summary>
    /// isClicked blocks repeated back, shop and buy-box taps; boxIsOpen blocks scrolling and the
    /// shop while the buy box is shown. Cancel and a successful OK flip both back.
    /// </summary>
    private bool isClicked = false,boxIsOpen = false;
    /// <summary>
    /// Spanish and English pairs: back label at 0 and 1, owned at 2 and 3, buy at 4 and 5, PRO-only
    /// at 6 and 7; lan 0 picks the even index.
    /// </summary>
    private string[] text = {"Atrás","Go back","Comprado","Acquired","Comprar","Buy","Sólo en la\nversión PRO","Only in the\nPRO version"};

    void Start()
    {
        // Loads saved state before lastSelectedGuineaPig and the unlock flags are read.
        GameState.gs.Cargar();
        // Resets the strip, then moves it left one step per saved index; e.g. index 2 shifts it by
        // -19.2 along x.
        transform.localPosition = new Vector3(0,0,9);
        transform.Translate(new Vector2(-(GameState.gs.lastSelectedGuineaPig*scrollMovement),0));
        currentScreen = GameState.gs.lastSelectedGuineaPig;

        // Hides whichever arrow would point past the end of the strip.
        if(currentScreen==0)
        {
            left.SetActive(false);
        }else if(currentScreen==guineaPigs.Length-1)
        {
            right.SetActive(false);
        }
        updateBookmarks();
        updateLevelsProgress();
        // changeTopText indexes guineaPigsProgress, so it has to run after updateLevelsProgress
        // fills the list.
        changeTopText(currentScreen);
        back.Text = GameState.gs.lan==0?text[0]:text[1];
        // Closes the native preloader once the picker is set up.
        MNP.HidePreloader();
    }

    void Update ()
    {
        cupSprite.sprite= (Social.localUser.authenticated)?Cup[0]:Cup[1];
        userSprite.sprite = (Social.localUser.authenticated)?User[0]:User[1];

        // Acts on mouse release. The checks are not exclusive, so a collider name that matches
        // several substrings triggers every matching branch.
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                string collider = hit.collider.name;
                if(collider.Contains("right")&&!boxIsOpen)
                {
                    moveToRight();
                }
                if(collider.Contains("left")&&!boxIsOpen)
                {
                    moveToLeft();
                }
                if(collider.Contains("GuineaPig")&&!collider.Contains("disable"))
                {
                    // A scale of exactly 1 marks a character not yet tapped; shrinking it to 0.95
                    // makes later taps fail this test, so only one load starts.
                    if(hit.collider.gameObject.transform.localScale.x==1f)
                    {
                        AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position,1);
                        hit.collider.gameObject.transform.localScale*=0.95f;
                        // Keeps only the digits of the collider name and subtracts one, e.g.
                        // GuineaPig3 stores 2; a name with no digits makes int.Parse throw.
                        GameState.gs.guineapig = int.Parse(System.Text.RegularExpressions.Regex.Replace(collider, "[^0-9]", string.Empty))-1;
                        GameState.gs.Guardar();
                        if(GameState.gs.lan == 0)
                        {
                            MNP.ShowPreloader("Preparando el nivel","Cargando...");
                        }else
                        {
                            MNP.ShowPreloader("Preparing the level","Loading...");
                        }
                        // The scene to open comes from GameState.gs.levelToLoad, not from this
                        // picker.
                        StartCoroutine(loadLevel(GameState.gs.levelToLoad));
                    }
                }
                // Locked and PRO-only characters open the buy box. Its text is built from setLan
                // pieces around the price of currentScreen, the centred character.
                if(collider.Contains("GuineaPig")&&collider.Contains("disable")&&!isClicked)
                {
                      isClicked=!isClicked;
                      boxIsOpen=!boxIsOpen;
                      buyBox.SetActive(true);
                      AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position,1);
                      buyBox.transform.Find("text").GetComponent<EasyFontTextMesh>().Text=((GameState.gs.lan==0)?GameState.gs.setLan(32):GameState.gs.setLan(33))+guineaPigPrice(currentScreen).ToString()+((GameState.gs.lan==0)?GameState.gs.setLan(10):GameState.gs.setLan(11))+"?";
                }
                if(collider.Contains("cup"))
                {
                    AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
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
                // Back is ignored once a tap has been handled, so a second tap cannot start
                // another load.
                if(collider.Contains("back")&&!isClicked)
                {
                    isClicked=!isClicked;
                    AudioSource.PlayClipAtPoint(sounds[1], Camera.main.transform.position,1);
                    StartCoroutine(loadLevel("ChooseLevel"));
                }
                if(collider.Contains("shop")&&!isClicked&&!boxIsOpen)
                {
                    isClicked=!isClicked;
                    AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position,1);
                    StartCoroutine(loadLevel("Shop"));
                }
                // Closing the box flips both flags back, undoing the buy-box branch.
                if(collider.Contains("cancel"))
                {
                    buyBox.SetActive(false);
                    isClicked=!isClicked;
                    boxIsOpen=!boxIsOpen;
                    AudioSource.PlayClipAtPoint(sounds[1], Camera.main.transform.position);
                }
                if(collider.Contains("OK"))
                {
                    // The price is checked and deducted before the unlock flag is set. Both are
                    // then saved by Guardar. A PRO-only character is not sold: the PRO offer shows.
                    if(guineaPigsProgress[currentScreen]!=2&&GameState.gs.puntuacionItems>=guineaPigPrice(currentScreen))
                    {
                        buyBox.SetActive(false);
                        isClicked=!isClicked;
                        boxIsOpen=!boxIsOpen;
                        AudioSource.PlayClipAtPoint(sounds[2], Camera.main.transform.position);
                        GameState.gs.puntuacionItems-=guineaPigPrice(currentScreen);
                        // buyGuineaPig saves right after setting the flag, and that save already
                        // includes the deduction; updateLevelsProgress then re-reads the flags so
                        // the name suffix and top text reflect the purchase.
                        buyGuineaPig(currentScreen);
                        updateLevelsProgress();
                        updateBookmarks();
                        changeTopText(currentScreen);
                        GameState.gs.Guardar();
                    }else
                    {
                        // Shown both when items are short and for PRO-only characters, whose
                        // progress is 2.
                        NotEnoughMoney();
                    }



                }
            }
        }

        // Escape, the Android back button, returns to level choice without checking isClicked.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position,1);
            StartCoroutine(loadLevel("ChooseLevel"));
        }
    }

    /// <summary>
    /// Offers the PRO version in the current language; OnDialogClose opens its store page only on
    /// YES.
    /// </summary>
    private void NotEnoughMoney()
    {
        if(GameState.gs.lan == 0)
        {
            MobileNativeDialog dialog = new MobileNativeDialog("No tienes suficiente", "Puedes conseguir más diversión y entretenimiento al adquirir la versión Cobi Run PRO. Todas las lechugas valdrán el doble además de conseguir regalos exclusivos. ¿Quieres conseguirlos?", "Por supuesto", "Ahora no");
            dialog.OnComplete += OnDialogClose;
        }else
        {
            MobileNativeDialog dialog = new MobileNativeDialog("You don't have enough", "You can get so much more fun and entertainment when you purchase Cobi Run PRO! Lettuce is worth twice as much, plus you'll get exclusive gifts that are unavailable in this version. Do you want to get it?", "Of course", "Not now");
            dialog.OnComplete += OnDialogClose;
        }
    }

    /// <summary>
    /// Same quarter-second delay as the title screen, and a scene that cannot be loaded is likewise
    /// skipped silently.
    /// </summary>
    private IEnumerator loadLevel(string l)
    {
        yield return new WaitForSeconds(0.25f);

        if(Application.CanStreamedLevelBeLoaded(l))
        {
            Application.LoadLevel(l);
        }
    }

    /// <summary>
    /// Lives show as x followed by the count; items use the n0 format, which adds group separators,
    /// e.g. 12345 shows as 12,345 under an English culture.
    /// </summary>
    private void updateBookmarks()
    {
        lives.Text="x"+GameState.gs.life;
        items.Text=GameState.gs.puntuacionItems.ToString("n0");
    }

    /// <summary>
    /// Entries follow strip order. Index 0 is always owned and indices 6, 7 and 10 are always
    /// PRO-only; the rest come from the GameState unlock flags.
    /// </summary>
    private void updateLevelsProgress()
    {
        int total = 0;
        guineaPigsProgress.Clear();
        guineaPigsProgress.Add(1);
        guineaPigsProgress.Add(GameState.gs.gp2_unblocked);
        guineaPigsProgress.Add(GameState.gs.gp3_unblocked);
        guineaPigsProgress.Add(GameState.gs.gp4_unblocked);
        guineaPigsProgress.Add(GameState.gs.gp5_unblocked);
        guineaPigsProgress.Add(GameState.gs.gp6_unblocked);
        guineaPigsProgress.Add(2);
        guineaPigsProgress.Add(2);
        guineaPigsProgress.Add(GameState.gs.gp9_unblocked);
        guineaPigsProgress.Add(GameState.gs.gp10_unblocked);
        guineaPigsProgress.Add(2);

        // Counts entries from the start up to the first locked one; total reaches
        // guineaPigs.Length only when nothing is locked, which reports the achievement at 100
        // percent.
        for(int i=0;i<guineaPigs.Length;i++)
        {
            if(guineaPigsProgress[i]==0)
            {
                break;
            }else
            {
                total++;
            }
        }

        if(total==guineaPigs.Length)
        {
            Social.ReportProgress("ACHIEVEMENT_ID", 100d, (bool success) => {});
        }

        for(int i=0;i<guineaPigs.Length;i++)
        {
            if(!guineaPigs[i].name.Contains("no"))
            {
                if(GameState.gs.disablePart==1)
                {
                    // Stops the platform particles when the player has turned them off; nothing
                    // here restarts them.
                    guineaPigs[i].transform.Find("SmallPlatform").GetComponent<ParticleSystem>().Stop();
                }
                // Every character that is not owned gets the _disable suffix, added only once;
                // owned ones lose it and have their shop child hidden.
                if(guineaPigsProgress[i]!=1)
                {
                    if(!guineaPigs[i].name.Contains("disable"))
                    {
                        guineaPigs[i].name = guineaPigs[i].name+"_disable";
                    }
                }else
                {
                    guineaPigs[i].transform.Find("shop").gameObject.SetActive(false);
                    if(guineaPigs[i].name.Contains("disable"))
                    {
                        guineaPigs[i].name = guineaPigs[i].name.Replace("_disable", string.Empty);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a strip index n to the flag gp(n+1)_unblocked; indices 0, 6 and 7 have no case and
    /// change nothing, though Guardar still runs.
    /// </summary>
    private void buyGuineaPig(int num)
    {
        switch (num)
        {
            case 1:
                GameState.gs.gp2_unblocked=1;
                break;
            case 2:
                GameState.gs.gp3_unblocked=1;
                break;
            case 3:
                GameState.gs.gp4_unblocked=1;
                break;
            case 4:
                GameState.gs.gp5_unblocked=1;
                break;
            case 5:
                GameState.gs.gp6_unblocked=1;
                break;
            case 8:
                GameState.gs.gp9_unblocked=1;
                break;
            case 9:
                GameState.gs.gp10_unblocked=1;
                break;
            case 10:
                GameState.gs.gp11_unblocked=1;
                break;
        }
        GameState.gs.Guardar();
    }

    /// <summary>
    /// Price in items for a strip index, e.g. index 4 costs 1000; an index with no case, such as 0,
    /// returns itself unchanged.
    /// </summary>
    public int guineaPigPrice(int num)
    {
        switch(num)
        {
            case 1:
                num=350;
                break;
            case 2:
                num=600;
                break;
            case 3:
                num=500;
                break;
            case 4:
                num=1000;
                break;
            case 5:
                num=1200;
                break;
            case 6:
                num=1000;
                break;
            case 7:
                num=2000;
                break;
            case 8:
                num=1000;
                break;
            case 9:
                num=600;
                break;
            case 10:
                num=800;
                break;
        }
        return num;
    }

    /// <summary>
    /// Moves only while a character lies to the right, e.g. screens 0 to 9 of 11, then hides the
    /// right arrow at the last one. lastSelectedGuineaPig changes here but is written to disk only
    /// by a later Guardar.
    /// </summary>
    void moveToRight()
    {
        if(currentScreen<=guineaPigs.Length-2)
        {
            if(!left.activeInHierarchy)
            {
                left.SetActive(true);
            }

            transform.Translate(new Vector2(-scrollMovement,0));
            currentScreen++;
            GameState.gs.lastSelectedGuineaPig++;
            changeTopText(currentScreen);
            AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position,1);
        }
        if(currentScreen==guineaPigs.Length-1)
        {
            right.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of moveToRight: moves while above screen 0, and hides the left arrow on reaching it.
    /// </summary>
    void moveToLeft()
    {
        if(currentScreen>0)
        {
            if(!right.activeInHierarchy)
            {
                right.SetActive(true);
            }
            transform.Translate(new Vector2(scrollMovement,0));
            currentScreen--;
            GameState.gs.lastSelectedGuineaPig--;
            AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position,1);
            changeTopText(currentScreen);
        }
        if(currentScreen==0)
        {
            left.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the one-based number and the state label, e.g. screen 2 while locked and in English
    /// gives "3. Buy"; a value outside 0 to 2 leaves the text unchanged.
    /// </summary>
    private void changeTopText(int x)
    {
        switch(guineaPigsProgress[x])
        {
            case 0:
              topText.Text = (x+1)+". "+((GameState.gs.lan==0)?text[4]:text[5]);
              break;
            case 1:
              topText.Text = (x+1)+". "+((GameState.gs.lan==0)?text[2]:text[3]);
              break;
            case 2:
              topText.Text = (x+1)+". "+((GameState.gs.lan==0)?text[6]:text[7]);
              break;
        }
    }

    /// <summary>
    /// Only YES opens the PRO store page; the other button just closes the dialog.
    /// </summary>
    private void OnDialogClose(MNDialogResult result)
    {
        switch(result)
        {
            case MNDialogResult.YES:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.prilerio.cobirun.pro");
                break;
        }
    }
}
