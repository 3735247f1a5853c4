/*
 * Applies pickup effects in a two-lane car game when a car enters this object's trigger, writing
 * into a shared MainScript picked up in Start, so Start must run before any trigger. The car's tag
 * and the hittedObj string together choose the effect. The left car collects fuel cans and
 * "Allgreen" pickups, and the right car collects "NOS". Fuel raises a saved best count, while the
 * other two restart the loader at a set speed and turn all signals green.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpScript : MonoBehaviour
{
    /// <summary>
    /// Only "FuelCan", "Allgreen" and "NOS" have effects, and each is tied to one car tag; any
    /// other value does nothing.
    /// </summary>
    public string hittedObj;
    public GameObject main_script;
    MainScript Main_Script;
    // Use this for initialization
    void Start()
    {
        Main_Script = main_script.GetComponent<MainScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "leftCar")
        {
            if (hittedObj == "FuelCan")
            {
                Main_Script.Fuel_hitted = true;
                Main_Script.fuel_Count++;
                // Keeps the saved key at the maximum: with a count of 5 against a saved 3 it
                // stores 5, and with a count of 2 against 3 it keeps 3.
                if (Main_Script.fuel_Count > Main_Script.player_fuelCount)
                {
                    PlayerPrefs.SetInt("player_fuelCount", Main_Script.fuel_Count);
                }
                else
                {
                    PlayerPrefs.SetInt("player_fuelCount", Main_Script.player_fuelCount);
                }
                // Reads the stored best back so the field and the label both show it.
                Main_Script.player_fuelCount = PlayerPrefs.GetInt("player_fuelCount");
                print(Main_Script.player_fuelCount);
                Main_Script.fuel_text.text = Main_Script.player_fuelCount.ToString();
                // Hiding the mesh and disabling the collider stops this pickup from triggering
                // again.
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                this.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else if (hittedObj == "Allgreen")
            {
                Main_Script.speed = 0.025f;
                Main_Script.currentVal = 0;
                Main_Script.Loader.SetActive(true);
                Main_Script.allgreen_hitted = true;
                Main_Script.Loading = true;
                makeGreen_Fun();
            }
        }
        else if (other.gameObject.tag == "rightCar")
        {
            if (hittedObj == "NOS")
            {
                print("NOS hitted");
                Main_Script.currentVal = 0;
                Main_Script.Loading = true;
                Main_Script.Loader.SetActive(true);
                Main_Script.speed = 0.025f;
                Main_Script.Nos_hitted = true;
                makeGreen_Fun();
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
    }

    void makeGreen_Fun()
    {
        Main_Script.ranFirstleftCount = 0;
        Main_Script.ranSecondleftCount = 2;
        Main_Script.ranFirstrightCount = 2;
        Main_Script.ranSecondrightCount = 2;
        // Each of the four signal arrays needs at least three elements, or the indexing throws.
        for (int a = 0; a < 3; a++)
        {
            Main_Script.leftFirstSignal[a].GetComponent<Renderer>().material.color = Color.green;
            Main_Script.leftSecondSignal[a].GetComponent<Renderer>().material.color = Color.green;

            Main_Script.rightFirstSignal[a].GetComponent<Renderer>().material.color = Color.green;
            Main_Script.rightSecondSignal[a].GetComponent<Renderer>().material.color = Color.green;

        }
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
