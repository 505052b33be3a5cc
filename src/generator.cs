/*
 * Spawns level content at this object's x position while a run lasts. Start schedules three
 * platform lanes (bottom, middle, top) and three item kinds with Invoke. Each lane and the regular
 * and special items reschedule themselves with fresh random delays, while the unique item spawns
 * at most once. The end and passed flags, set by the PlayerDead and PlayerEnd handlers, stop the
 * spawning; PlayerEnd also clears the platforms and places the end block. Each bottom spawn
 * shrinks every lane's delay range by timeDism. Which items can spawn widens with the score read
 * from the camera's Score component.
 */
using UnityEngine;

public class generator : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake, so it refers to whichever generator woke last.
    /// </summary>
    [HideInInspector]
    public static generator gen;
    public float initialPosX;
    public float yDifference;
    /// <summary>
    /// y1, y2 and y3 are the bottom, middle and top lane heights, z is the depth of every spawn,
    /// and timeDism is what dismNum subtracts from each delay bound.
    /// </summary>
    public float x,z,y1,y2,y3,timeDism;
    public float minTime1,maxTime1,minTime2,maxTime2,minTime3,maxTime3;
    public float minItemTime = 1f,maxItemTime = 5f;
    public float minSItemTime = 20f,maxSItemTime = 30f;
    public float minUItemTime=40f,maxUItemTime=120f;
    public GameObject[] blocks;
    public GameObject[] items,itemsS,itemsU;
    public GameObject endBlock;
    private GameObject block;
    /// <summary>
    /// Vertical offsets added to this object's y for item spawns; one is picked at random each
    /// time.
    /// </summary>
    public float[] itemPos;
    /// <summary>
    /// Last index spawned by genRandomNumber, so that method never picks the same item twice in a
    /// row.
    /// </summary>
    private int prev;
    private int current;
    /// <summary>
    /// end stops all spawning after death; passed switches the bottom lane to placing the end
    /// block.
    /// </summary>
    private bool end=false,passed=false;
    private Score scoreScript;

    void Awake()
    {
        gen = this;
        scoreScript = Camera.main.GetComponent<Score>();
        // Moves to initialPosX and keeps y and z; every spawn takes this object's x.
        this.transform.localPosition = new Vector3(initialPosX,transform.localPosition.y,transform.localPosition.z);
    }

    // Use this for initialization
    void Start ()
    {
      Invoke("GenerateBottom",Random.Range(minTime1,maxTime1));
      Invoke("GenerateMiddle",Random.Range(minTime2,maxTime2));
      Invoke("GenerateTop",Random.Range(minTime3,maxTime3));
      Invoke("GenerateItem",Random.Range(minItemTime,maxItemTime));
      Invoke("GenerateSpecialItem",Random.Range(minSItemTime,maxSItemTime));
      Invoke("GenerateUniqueItem",Random.Range(minUItemTime,maxUItemTime));
      // These notifications drive the PlayerDead and PlayerEnd handlers below.
      NotificationCenter.DefaultCenter().AddObserver(this, "PlayerDead");
      NotificationCenter.DefaultCenter().AddObserver(this, "PlayerEnd");
	}

    float setReviveTime(float num)
    {
      return (num*0.5f);
    }

    void PlayerDead(Notification not)
    {
        end = true;
    }

    /// <summary>
    /// Cancels the pending bottom spawn and runs GenerateBottom at once, so it takes its passed
    /// branch immediately.
    /// </summary>
    void PlayerEnd (Notification not)
    {
        passed = true;
        CancelInvoke("GenerateBottom");
        GenerateBottom();
    }

    /// <summary>
    /// Raising Random.value to p skews the pick: p above 1 favours start and p below 1 favours end.
    /// E.g. with 0..2 and p 10, index 0 needs Random.value below about 0.896, so it comes up
    /// roughly nine times in ten.
    /// </summary>
    int SkwdRandomRange(int start, int end, float p)
    {
        //create a random value between 0 and 1
        float rand = Mathf.Pow(Random.value, p);

        //lerp (eg haha) that value between the start and end ranges, floor it to get a whole number between those ranges
        float num = Mathf.FloorToInt(start + rand * (end - start + 1));

        //clamp it to make sure we don't go outside our range. this can happen because of the floor value if rand is 1.
        num = Mathf.Clamp(num, start, end);

        //return
        return (int)num;
    }

    /// <summary>
    /// Shifts every lane's delay range down by timeDism, e.g. timeDism 0.01 takes 0.5 s off each
    /// bound after 50 bottom spawns.
    /// </summary>
    void dismNum()
    {
        minTime1=minTime1-timeDism;
        minTime2=minTime2-timeDism;
        minTime3=minTime3-timeDism;
        maxTime1=maxTime1-timeDism;
        maxTime2=maxTime2-timeDism;
        maxTime3=maxTime3-timeDism;
    }

    void GenerateBottom()
    {
        if(!end&&!passed)
        {
        // The p 10 skew makes blocks[0] the usual bottom block, with blocks[2] at about 4 percent.
        GameObject temp = (GameObject)Instantiate(blocks[SkwdRandomRange(0,2,10)],new Vector3(transform.position.x,y1,z),Quaternion.identity);
        Invoke("GenerateBottom",Random.Range(minTime1,maxTime1));

        // In scenes whose names contain 2, 6, 7 or 0, the spawned block loses its light child.
        if(Application.loadedLevelName.Contains("2")||Application.loadedLevelName.Contains("6")||Application.loadedLevelName.Contains("7")||Application.loadedLevelName.Contains("0"))
        {
            destroyLight(temp);
        }
        dismNum();
        }else if(end)
        {
            CancelInvoke("GenerateBottom");
        }else if(passed)
        {
            CancelInvoke("GenerateBottom");
            GameObject[] obstacles = GameObject.FindGameObjectsWithTag("platform");
            foreach(GameObject g in obstacles)
            {
                Destroy(g);
            }
            // Places endBlock 21.9 units ahead of the camera, after removing every platform-tagged
            // object, and parents a 2 by 100 BoxCollider2D to the camera at local x 23.5.
            block = (GameObject)Instantiate(endBlock,new Vector3(Camera.main.transform.localPosition.x+21.9f,y1,z),Quaternion.identity);
            GameObject newBox = new GameObject();
            newBox.transform.localScale = new Vector3(2,100f);
            newBox.transform.parent = Camera.main.transform;
            newBox.AddComponent<BoxCollider2D>();
            newBox.transform.localPosition = new Vector2(23.5f,block.transform.position.y);
        }
    }

    void GenerateMiddle()
    {
        if(!end&&!passed)
        {
        // p 1 gives blocks 1 and 2 evenly, at height y2 plus or minus up to yDifference.
        GameObject temp = (GameObject)Instantiate(blocks[SkwdRandomRange(1, 2, 1)],new Vector3(transform.position.x,y2+Random.Range(-yDifference,yDifference),z),Quaternion.identity);
        Invoke("GenerateMiddle",Random.Range(minTime2,maxTime2));

        if(Application.loadedLevelName.Contains("2")||Application.loadedLevelName.Contains("7")||Application.loadedLevelName.Contains("6")||Application.loadedLevelName.Contains("0"))
        {
            destroyLight(temp);
        }
        }else
        {
            CancelInvoke("GenerateMiddle");
        }
    }

    void GenerateTop()
    {
        if(!end&&!passed)
        {
        // p 0.5 favours blocks[2]: index 1 needs rand below 0.5, which means Random.value below
        // 0.25, so blocks[2] spawns about three times in four.
        GameObject temp = (GameObject)Instantiate(blocks[SkwdRandomRange(1, 2, 0.5f)],new Vector3(transform.position.x,y3+Random.Range(-yDifference,yDifference),z),Quaternion.identity);
        Invoke("GenerateTop",Random.Range(minTime3,maxTime3));

        if(Application.loadedLevelName.Contains("2")||Application.loadedLevelName.Contains("7")||Application.loadedLevelName.Contains("6")||Application.loadedLevelName.Contains("0"))
        {
            destroyLight(temp);
        }
        }else
        {
            CancelInvoke("GenerateTop");
        }
    }

    /// <summary>
    /// Score tiers: up to 200 only items[0], up to 350 items 0 or 1, up to 500 one of the first
    /// three, and above that any item without an immediate repeat.
    /// </summary>
    void GenerateItem()
    {
        if(!end&&!passed)
        {
            int score = scoreScript.score;

            if(score<=200)
            {
                Instantiate(items[0],new Vector3(transform.position.x,transform.position.y+itemPos[Random.Range(0,itemPos.Length)],z),Quaternion.identity);
            }else if(score>200&&score<=350)
            {
                Instantiate(items[Random.Range(0,2)],new Vector3(transform.position.x,transform.position.y+itemPos[Random.Range(0,itemPos.Length)],z),Quaternion.identity);
            }else if(score>350&&score<=500)
            {
                genRandomNumber(3);
            }else if(score>500)
            {
                genRandomNumber(items.Length);
            }
        }
        // Rescheduled even after the run stops, but then each call spawns nothing.
        Invoke("GenerateItem",Random.Range(minItemTime,maxItemTime));
    }

    /// <summary>
    /// Redraws until the index differs from prev, so max must be at least 2 for the loop to finish.
    /// </summary>
    void genRandomNumber(int max)
    {
        do
            {
                current = Random.Range(0,max);
            }while(prev==current);

            Instantiate(items[current],new Vector3(transform.position.x,transform.position.y+itemPos[Random.Range(0,itemPos.Length)],z),Quaternion.identity);
            prev=current;
    }

    void GenerateSpecialItem()
    {
        if(!end&&!passed)
        {
            // Skipped while the player holds a special power, but the timer keeps rescheduling.
            if(!PlayerControl.player.hasSpecialPower)
            {
                Instantiate(itemsS[Random.Range(0,itemsS.Length)],new Vector3(transform.position.x,transform.position.y+1.2f+itemPos[Random.Range(0,itemPos.Length)],z),Quaternion.identity);
            }
            Invoke("GenerateSpecialItem",Random.Range(minSItemTime,maxSItemTime));
        }
    }

    /// <summary>
    /// Never rescheduled, so at most one unique item per run, and none if the run stops first.
    /// </summary>
    void GenerateUniqueItem()
    {
        if(!end&&!passed)
            Instantiate(itemsU[Random.Range(0,itemsU.Length)],new Vector3(transform.position.x,transform.position.y+itemPos[Random.Range(0,itemPos.Length)],z),Quaternion.identity);
    }

    /// <summary>
    /// Removes the light found at Platform/Platforlight inside the spawned block.
    /// </summary>
    void destroyLight(GameObject obj)
    {
        Destroy(obj.transform.Find("Platform").transform.Find("Platforlight").gameObject);
    }

}
