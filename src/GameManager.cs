/*
 * Holds shared game state in statics that scene components fill in Start and other scripts read
 * later. GameSound plays a coin clip on the frame after a request. GameContainer publishes
 * inspector prefabs, pools twenty inactive stones, and pauses or resumes the two most recently
 * registered backgrounds. ScoreCounter derives the score from a marker's height and refreshes item
 * labels when pickups flag a change.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSound : MonoBehaviour
{
    public static GameSound mInstance;
    public AudioClip coin;
    /// <summary>
    /// Set by the static request and cleared in Update, so several requests within one frame
    /// produce a single sound.
    /// </summary>
    static bool playGet = false;
    // Use this for initialization
	void Start () 
    {
        // The first instance to start becomes the shared one; later ones destroy their whole
        // GameObject.
        if(mInstance == null)
            mInstance = this;
        else
            Destroy(this.gameObject);
	}
    static public void PlayGetItemSound()
    {
        playGet = true;
    }
	// Update is called once per frame
	void Update () 
    {
        if(playGet)
        {
            audio.PlayOneShot(coin);
            playGet = false;
        }
	}
}

public class GameContainer : MonoBehaviour
{
    public GameObject g_coin;
    public GameObject g_diamond;
    public GameObject g_stoneRock;
    public GameObject g_rock;
    public GameObject g_stone;
    public StickerMan g_sticker;
	
	/// <summary>
	/// Static copies of the inspector fields, filled in Start so other classes can reach them
	/// without a reference; they stay null until a GameContainer has started.
	/// </summary>
	public static GameObject coin , diamond, stoneRock, rockObj, stone;
    public static StickerMan sticker;
   
    public static int stoneRockCount;
    public static float rockSpeed;
	public static GameObject rock;
	public static List<Stone> stoneBundle,stoneBundleCache;

    public static BackgroundMoving rockMoving, rockMoving2;
    static Stone tempStoneItem;
	// Use this for initialization
	void Start ()
    {
        
        stoneRockCount = 0;
        rockSpeed = -0.7f;
		coin = g_coin;
        diamond = g_diamond;
        stoneRock = g_stoneRock;
        rockObj = g_rock;
        stone = g_stone;
        sticker = g_sticker;
		stoneBundle = new List<Stone>();
		// Pre-creates twenty stones parked off-screen and inactive; the pool never grows, so a
		// twenty-first request before any stone is returned gets null.
		for(int i=0;i<20;i++){
			Stone item = (GameObject.Instantiate(stone) as GameObject).GetComponent<Stone>();
			item.transform.position = new Vector3(-20,-20,-20);
			item.gameObject.SetActive(false);
			stoneBundle.Add(item);
		}
	}
	static public Stone GetStoneFromBundle(){
		if(stoneBundle.Count==0){
			Debug.Log("Empty Bundle");
			return null;
		}
		// Activates the first pooled stone and removes it from the pool; the caller holds it until
		// handing it back to PushToStoneBundle.
		stoneBundle[0].gameObject.SetActive(true);
		tempStoneItem = stoneBundle[0];
		stoneBundle.Remove(tempStoneItem);
		return tempStoneItem;
	}
	static public void PushToStoneBundle(Stone stone){
		stone.gameObject.SetActive(false);
		stoneBundle.Add(stone);
   }

    public static void SetRock(BackgroundMoving rock)
   {
       // Shifts the previous rock into the second slot, so only the last two registered
       // backgrounds are paused or resumed.
       rockMoving2 = rockMoving;
       rockMoving = rock;
   }

   public static void StopRock()
   {
       // Needs SetRock to have run at least once; only the second slot is null-checked.
       rockMoving.starMoving = false;
       if (rockMoving2 != null)
           rockMoving2.starMoving = false;
   }

   public static void ContinueRock()
   {
       rockMoving.starMoving = true;
       if (rockMoving2 != null)
           rockMoving2.starMoving = true;
   }
}

public class ScoreCounter : MonoBehaviour
{
    
    public Transform pointMetter;

    public UILabel score_Lbl;
    public UILabel coin_Lbl;
    public UILabel gem_Lbl;

    public static int score, gem, coin;
    int bonusBuff;

    static bool isUpdateItem;

    // Use this for initialization
    void Start()
    {
        bonusBuff = 0;
        gem = kCommon.getGem();
        coin = 0;
        score = 0;
        coin_Lbl.text = coin.ToString();
        gem_Lbl.text = gem.ToString();
    }
    
	// Update is called once per frame
    void Update()
    {
        // Score rises by one for every five units the marker drops below zero, e.g. y = -12.4
        // gives floor(2.48) = 2.
        score = Mathf.FloorToInt(pointMetter.position.y * -1f / 5f);
        score_Lbl.text = score.ToString();
        if (isUpdateItem)
        {
            // Counts frames that applied an item change, not items, so several pickups in one
            // frame add one; every fiftieth such frame grants immortality.
            bonusBuff++;
            gem_Lbl.text = gem.ToString();
            coin_Lbl.text = coin.ToString();
            isUpdateItem = false;
            if (bonusBuff == 50)
            {
                GameContainer.sticker.EnableImmortal();
                bonusBuff = 0;
                
            }

        }
    }
    public static void UpdateGem()
    {
        gem = kCommon.getGem();
        isUpdateItem = true;
    }
    public static void GetGem()
    {
        gem++;
        kCommon.addGem(1);
        isUpdateItem = true;
    }
    public static void GetCoin()
    {
        coin++;
        isUpdateItem = true;
    }
}
