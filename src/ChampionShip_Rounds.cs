/*
 * Drives the championship bracket screen. Awake locks every round button except the first, Start
 * unlocks the one that matches the stored "round" pref, and each button handler stores its round
 * number and starts loading GamePlay. The "round" pref is the shared state: GuiController advances
 * it after a won race, so coming back here unlocks the next stage. A missing or zero pref counts
 * as round 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampionShip_Rounds : MonoBehaviour
{


    /// <summary>
    /// These are looked up by scene object name in Awake, so a renamed object makes its lookup
    /// return null and the GetComponent calls that follow throw.
    /// </summary>
    GameObject round1, round2, quarterfinal, semi, finale;

    public GameObject loading;
    public GameObject Button,Buttona, Buttonb, Buttonc, Buttond;

    void Awake()
    {


        round1 = GameObject.Find("Round1");
        round2 = GameObject.Find("Round2");
        quarterfinal = GameObject.Find("Quater Final");
        semi = GameObject.Find("Semi Final");
        finale = GameObject.Find("Final");

        // Only round 1 starts unlocked, and Start opens at most one more button, so passed rounds
        // other than round 1 stay locked.
        round1.GetComponent<Button>().interactable = true;

        round2.GetComponent<Button>().interactable = false;
        quarterfinal.GetComponent<Button>().interactable = false;
        semi.GetComponent<Button>().interactable = false;
        finale.GetComponent<Button>().interactable = false;
        Buttona.GetComponent<Button>().interactable = false;
        Buttonb.GetComponent<Button>().interactable = false;
        Buttonc.GetComponent<Button>().interactable = false;
        Buttond.GetComponent<Button>().interactable = false;

        round1.GetComponent<Animator>().enabled = true;
        round2.GetComponent<Animator>().enabled = true;
        quarterfinal.GetComponent<Animator>().enabled = true;
        semi.GetComponent<Animator>().enabled = true;
        finale.GetComponent<Animator>().enabled = true;

        // PlayerPrefs.GetInt returns 0 for an absent key, so a first run is seeded to round 1
        // here, before Start reads it.
        if (PlayerPrefs.GetInt("round") == 0)
        {
            PlayerPrefs.SetInt("round", 1);
        }

    }

    void Start()
    {

        // Each branch matches one stored value from 1 to 5; any other value leaves only round 1
        // unlocked.
        if (PlayerPrefs.GetInt("round") == 1)
        {
            round1.GetComponent<Button>().interactable = true;
            round1.GetComponent<Animator>().enabled = true;
        }

        if (PlayerPrefs.GetInt("round") == 2)
        {
            round2.GetComponent<Button>().interactable = true;
            round2.GetComponent<Animator>().enabled = true;
        }

        if (PlayerPrefs.GetInt("round") == 3)
        {
            quarterfinal.GetComponent<Button>().interactable = true;
            quarterfinal.GetComponent<Animator>().enabled = true;
        }

        if (PlayerPrefs.GetInt("round") == 4)
        {

            semi.GetComponent<Button>().interactable = true;
            semi.GetComponent<Animator>().enabled = true;
        }
        if (PlayerPrefs.GetInt("round") == 5)
        {
            finale.GetComponent<Button>().interactable = true;
            finale.GetComponent<Animator>().enabled = true;
        }
    }

    public void Round1()
    {
        // Each handler writes its own round number so that MissionCompleteDialogueApear and
        // Knockout_Cycle see the round being played. Enabling loading then starts the load of
        // loadedLevelName.
        PlayerPrefs.SetInt("round", 1);
        LevelSelection_Script.loadedLevelName = "GamePlay";
        loading.SetActive(true);
    }
    public void Round2()
    {
        PlayerPrefs.SetInt("round", 2);
        LevelSelection_Script.loadedLevelName = "GamePlay";
        loading.SetActive(true);
    }
    public void QuarerFinal()
    {

        PlayerPrefs.SetInt("round", 3);
        LevelSelection_Script.loadedLevelName = "GamePlay";
        loading.SetActive(true);
    }
    public void SemiFinal()
    {
        PlayerPrefs.SetInt("round", 4);
        LevelSelection_Script.loadedLevelName = "GamePlay";
        loading.SetActive(true);
    }
    public void Final()
    {
        PlayerPrefs.SetInt("round", 5);
        LevelSelection_Script.loadedLevelName = "GamePlay";
        loading.SetActive(true);
    }
}
