/*
 * Keeps a single persistent object alive across scene loads, seeds saved game defaults on first
 * run, and changes the saved cash balance with matching sounds. Awake enforces one instance
 * through the static field. Start writes cash, level rewards, lock flags, aircraft prices, names
 * and stats, mission prices and mission text into PlayerPrefs once. The two cash methods read,
 * adjust and save CurrentCash while swapping the clip on the scene's SoundManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GlobalGameObject : MonoBehaviour
{
 /// <summary>
 /// Static, so a copy created when a scene loads again can see that one already exists.
 /// </summary>
 static GlobalGameObject instance = null;
 /// <summary>
 /// The cash methods hand these clips to SoundManager, and clickSound is the clip restored after
 /// each cash sound.
 /// </summary>
 public AudioClip clickSound, bucksSpentAudio, bucksAddedAudio;
 void Awake()
  { 
      if (instance)
       {
         // DestroyImmediate removes the duplicate within this call rather than at the end of the
         // frame, so its Start never runs the seeding again.
         DestroyImmediate(gameObject);
       }
       else
       {
         DontDestroyOnLoad(gameObject);
         instance = this;
       }
  }

 void Start()
 {
     // Only the presence of this marker key is tested, not its value, so the defaults below are
     // written once per device and later runs keep the player's progress and cash.
     if (!PlayerPrefs.HasKey("settingsDone020121"))
     {
      PlayerPrefs.SetInt("settingsDone020121", 2000);
      PlayerPrefs.SetInt("CurrentCash", 100);
      //-------------------------------------------------------------Rewards
      PlayerPrefs.SetInt("Level1Reward", 200);
      PlayerPrefs.SetInt("Level2Reward", 300);
      PlayerPrefs.SetInt("Level3Reward", 400);
      PlayerPrefs.SetInt("Level4Reward", 450);
      PlayerPrefs.SetInt("Level5Reward", 550);
      PlayerPrefs.SetInt("Level6Reward", 650);
      PlayerPrefs.SetInt("Level7Reward", 750);
      PlayerPrefs.SetInt("Level8Reward", 850);
      PlayerPrefs.SetInt("Level9Reward", 950);
      PlayerPrefs.SetInt("Level10Reward", 1100);
      PlayerPrefs.SetInt("Level11Reward", 1250);
      PlayerPrefs.SetInt("Level12Reward", 1400);
      PlayerPrefs.SetInt("Level13Reward", 1550);
      PlayerPrefs.SetInt("Level14Reward", 1700);
      PlayerPrefs.SetInt("Level15Reward", 1900);
      //------------------------------------------------lock and unlock
      PlayerPrefs.SetInt("Level1Locked",0);
      PlayerPrefs.SetInt("Level2Locked",1);
      PlayerPrefs.SetInt("Level3Locked",1);
      PlayerPrefs.SetInt("Level4Locked",1);
      PlayerPrefs.SetInt("Level5Locked",1);
      PlayerPrefs.SetInt("Level6Locked",1);
      PlayerPrefs.SetInt("Level7Locked",1);
      PlayerPrefs.SetInt("Level8Locked",1);
      PlayerPrefs.SetInt("Level9Locked",1);
      PlayerPrefs.SetInt("Level10Locked",1);
      PlayerPrefs.SetInt("Level11Locked",1);
      PlayerPrefs.SetInt("Level12Locked",1);
      PlayerPrefs.SetInt("Level13Locked",1);
      PlayerPrefs.SetInt("Level14Locked",1);
      PlayerPrefs.SetInt("Level15Locked",1);
      PlayerPrefs.SetInt("Aircraft1Locked",0);
      PlayerPrefs.SetInt("Aircraft2Locked",1);
      PlayerPrefs.SetInt("Aircraft3Locked",1);
      //----------------------------------------------- aircraft price
      PlayerPrefs.SetInt("Aircraft2Price",80000);
      PlayerPrefs.SetInt("Aircraft3Price",150000);
     //------------------------------------------------ Aircraft names
      PlayerPrefs.SetString("Aircraft1Name","Su-27_Flanker");
      PlayerPrefs.SetString("Aircraft2Name","Fighter");
      PlayerPrefs.SetString("Aircraft3Name","Pakfa");
      //----------------------------------------------- aircraft stats
      PlayerPrefs.SetFloat("Aircraft1Engine",0.67f);
      PlayerPrefs.SetFloat("Aircraft1Controls",0.79f);
      PlayerPrefs.SetFloat("Aircraft1Speed",0.84f);
      PlayerPrefs.SetFloat("Aircraft1Missile",0.78f); 
      PlayerPrefs.SetFloat("Aircraft2Engine",0.75f); 
      PlayerPrefs.SetFloat("Aircraft2Controls",0.81f);
      PlayerPrefs.SetFloat("Aircraft2Speed",0.87f);
      PlayerPrefs.SetFloat("Aircraft2Missile",0.83f);
      PlayerPrefs.SetFloat("Aircraft3Engine",0.85f); 
      PlayerPrefs.SetFloat("Aircraft3Controls",0.88f);
      PlayerPrefs.SetFloat("Aircraft3Speed",0.9f);
      PlayerPrefs.SetFloat("Aircraft3Missile",0.94f);
      //------------------------------------------------------ flight campaign prices
      PlayerPrefs.SetInt("Mission2Price",3000);
      PlayerPrefs.SetInt("Mission3Price",3500);
      PlayerPrefs.SetInt("Mission4Price",4000);
      PlayerPrefs.SetInt("Mission5Price",4500);
      PlayerPrefs.SetInt("Mission6Price",5500);
      PlayerPrefs.SetInt("Mission7Price",6500);
      PlayerPrefs.SetInt("Mission8Price",7500);
      PlayerPrefs.SetInt("Mission9Price",8500);
      PlayerPrefs.SetInt("Mission10Price",9500);
      PlayerPrefs.SetInt("Mission11Price",11000);
      PlayerPrefs.SetInt("Mission12Price",12500);
      PlayerPrefs.SetInt("Mission13Price",14000);
      PlayerPrefs.SetInt("Mission14Price",15500);
      PlayerPrefs.SetInt("Mission15Price",17000);
    //----------------------------------------------------- mission details
      PlayerPrefs.SetString("Mission1Details","Destroy the 2 enemy camps located in the north-east direction of your position");
      PlayerPrefs.SetString("Mission2Details","Destroy the enemy camp located to the north of your position");
      PlayerPrefs.SetString("Mission3Details","Destroy the 2 battleships located to the north-east direction of your position");
      PlayerPrefs.SetString("Mission4Details","Shoot down the 2 enemy aircrafts that are located to the north of your position");
      PlayerPrefs.SetString("Mission5Details","Shoot down the enemy aircraft and destroy the battleship located in the north-east direction of your position");
      PlayerPrefs.SetString("Mission6Details","Destroy the enemy base camp in the south-east direction of your position");
      PlayerPrefs.SetString("Mission7Details","Destroy the enemy base camp in the north of your position. To help you, you will have 3 friendly aircrafts");
      PlayerPrefs.SetString("Mission8Details","Destroy all enemy aircrafts to the north of your position. You will be aided by 1 friendly aircraft");
      PlayerPrefs.SetString("Mission9Details","Destroy the battleships and enemy base camp to the south-west of your position. 2 friendly aircrafts will help you to complete this mission");
      PlayerPrefs.SetString("Mission10Details","Destroy the enemy base camp that is located in the east direction from your position");
      PlayerPrefs.SetString("Mission11Details","Destroy the enemy base camp to the south-west of your postition. The base is being patrolled by 2 enemy aircrafts");
      PlayerPrefs.SetString("Mission12Details","With the help of 1 friendly aircraft, destroy the enemy base camp to the north of your position that is being guarded by enemy aircrafts");
      PlayerPrefs.SetString("Mission13Details","Help your team destroy all enemy aircrafts");
      PlayerPrefs.SetString("Mission14Details","Help your team destroy all enemy aircrafts while defending your aircraft carrier");
      PlayerPrefs.SetString("Mission15Details","Destroy the enemy base camp to the north of your position that is being guarded by enemy aircrafts and battleships");

      // Writes all keys to disk now rather than waiting for a normal quit, so the seeding persists
      // even if the app is killed.
      PlayerPrefs.Save();
     }
      
  DontDestroyOnLoad(gameObject);
 }

 void OnDestroy()
  {
   // Only the registered copy clears the field, so a duplicate destroyed in Awake does not wipe
   // the reference to the copy that stays.
   if (instance == this)
    {
     instance = null;
    }
  }

 /// <summary>
 /// Adds amount and saves at once; a balance of 100 with amount 200 becomes 300.
 /// </summary>
 public void addBucks(int amount)
  {
      // The lookup needs an object named SoundManager carrying a SoundManager component in the
      // current scene. The clip is set before playSound so the cash sound is what plays.
      GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = bucksAddedAudio;
      GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
      // Resetting to clickSound leaves the manager ready for ordinary button clicks.
      GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
      // GetInt returns 0 when the key is missing, so cash counts from zero if the seeding in Start
      // has not run.
      int cash = PlayerPrefs.GetInt("CurrentCash");
      cash = cash + amount;
      PlayerPrefs.SetInt("CurrentCash", cash);
      PlayerPrefs.Save();
  }
 public void removeBucks(int amount)
  {
      GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = bucksSpentAudio;
      GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
      GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
      int cash = PlayerPrefs.GetInt("CurrentCash");
      // There is no lower limit, so 100 less 150 is stored as -50. A caller that must keep the
      // balance at or above zero has to compare against CurrentCash first.
      cash = cash - amount;
      PlayerPrefs.SetInt("CurrentCash", cash);
      PlayerPrefs.Save();
  }
 }
