/*
 * On entry to its trigger, a signal copies whether it is showing red into MainScript's per-lane
 * red and green flags and shows or hides that lane's tap. On exit, it reads the lane's red flag.
 * When the flag is set, it raises the police animator and starts MainScript's caught coroutine.
 * Otherwise it scores the pass and asks MainScript to re-roll the numbers for its own signal
 * position. All state lives in MainScript's public fields, reached through the reference looked up
 * in Start, so Start must have run before any trigger arrives.
 */
using UnityEngine;

/// <summary>
/// On each signal. A car that enters it is at red when the signal shows red, else at green; a car
/// that leaves it still at red ran the light and is caught, else it passed the signal and scores.
/// </summary>
public class SignalScript : MonoBehaviour
{
    public bool secondSignal;
    public GameObject main_script;
    MainScript Main_Script;

    void Start()
    {
        Main_Script = main_script.GetComponent<MainScript>();
    }

    void OnTriggerEnter(Collider other)
    {
        // The colour is read only on entry; the exit step uses the stored flag, even if the light
        // has changed since.
        bool red = this.gameObject.GetComponent<Renderer>().material.color == Color.red;
        if (other.gameObject.tag == "leftCar")
        {
            Main_Script.leftredhitted = red;
            // After an entry, the red and green flags for the lane are always opposites.
            Main_Script.leftgreenhitted = !red;
            Main_Script.leftTap.SetActive(red);
        }
        else if (other.gameObject.tag == "rightCar")
        {
            Main_Script.rightredhitted = red;
            Main_Script.rightgreenhitted = !red;
            Main_Script.rightTap.SetActive(red);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "leftCar")
        {
            Main_Script.leftTap.SetActive(false);
            if (Main_Script.leftredhitted)
            {
                caught_Fun(Main_Script.leftPolice);
            }
            else
            {
                Main_Script.leftgreenhitted = false;
                passed_Fun();
                // secondSignal picks the re-roll method, so each signal position keeps its own
                // pick.
                if (secondSignal)
                    Main_Script.secondleft_random_numbers();
                else
                    Main_Script.firstleft_random_numbers();
            }
        }
        else if (other.gameObject.tag == "rightCar")
        {
            Main_Script.rightTap.SetActive(false);
            if (Main_Script.rightredhitted)
            {
                caught_Fun(Main_Script.rightPolice);
            }
            else
            {
                Main_Script.rightgreenhitted = false;
                passed_Fun();
                if (secondSignal)
                    Main_Script.secondright_random_numbers();
                else
                    Main_Script.firstright_random_numbers();
            }
        }
    }

    void caught_Fun(Animator police)
    {
        police.gameObject.SetActive(true);
        police.SetInteger("policeInt", 1);
        // The coroutine is started on MainScript, so it runs as that behaviour's routine and
        // resumes in the frame loop.
        Main_Script.StartCoroutine(Main_Script.police_CaughtFun());
    }

    void passed_Fun()
    {
        Main_Script.ScoreNum++;
        Main_Script.Scr_Text.text = "Score      : " + Main_Script.ScoreNum;
        // The best score is saved only when it is beaten: a score of 1 against a best of 5 leaves
        // 5 stored.
        if (Main_Script.ScoreNum > Main_Script.Scr_Value)
        {
            Main_Script.Scr_Value = Main_Script.ScoreNum;
            PlayerPrefs.SetInt("score_value", Main_Script.Scr_Value);
        }
    }
}
