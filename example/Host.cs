// The start: a console host doing the engine's and the scene's part. It builds the scene's objects
// in code, steps frames of 1/60 s, and reads commands from standard input, one a line; after the
// first frame and after each command it prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// One frame of 1/60 s; Wait turns seconds into a count of these frames, so "wait 1" runs 60
    /// frames.
    /// </summary>
    const float Dt = 1 / 60f;
    public readonly MainScript main;
    public readonly UIScript ui;
    /// <summary>
    /// Field initializers run before the constructor body, so both cars exist before
    /// Engine.NewScene clears the engine's lists; they hold only a Transform and a BoxCollider,
    /// neither a MonoBehaviour, so the clearing leaves them intact.
    /// </summary>
    readonly GameObject leftCar = Add<BoxCollider>().gameObject, rightCar = Add<BoxCollider>().gameObject;

    /// <summary>
    /// Creates a fresh GameObject with one component of type T and returns that component; for a
    /// MonoBehaviour, AddComponent also registers it with Engine and calls its Awake at once.
    /// </summary>
    static T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();

    /// <summary>
    /// Builds the three objects of one signal, each with a renderer, a collider and a SignalScript
    /// linked to main's object; it reads main, so it must run after main is assigned.
    /// </summary>
    GameObject[] Signals(bool second) => Enumerable.Range(0, 3).Select(i =>
    {
        var signal = Add<MeshRenderer>().gameObject;
        signal.AddComponent<BoxCollider>();
        var script = signal.AddComponent<SignalScript>();
        script.secondSignal = second;
        script.main_script = main.gameObject;
        return signal;
    }).ToArray();

    public Host()
    {
        // Drops behaviours and coroutines left by an earlier Host (the tests build one per run),
        // so they stop receiving Update.
        Engine.NewScene();
        leftCar.tag = "leftCar";
        rightCar.tag = "rightCar";
        main = Add<MainScript>();
        ui = Add<UIScript>();
        main.ui_script = ui.gameObject;
        main.leftRotObj = new GameObject();
        main.leftTraffic = new GameObject();
        main.rightRotObj = new GameObject();
        main.rightTraffic = new GameObject();
        main.leftCrash = Add<Animator>();
        main.rightCrash = Add<Animator>();
        main.leftPolice = Add<Animator>();
        main.rightPolice = Add<Animator>();
        main.Scr_Text = Add<Text>();
        main.dist_text = Add<Text>();
        main.gover_Best_ScrTxt = Add<Text>();
        main.pause_Best_ScrTxt = Add<Text>();
        main.pause_Cur_ScrTxt = Add<Text>();
        main.Gover_text = Add<Text>();
        main.fuel_text = Add<Text>();
        main.fuel_useTxt = Add<Text>();
        main.leftFirstSignal = Signals(false);
        main.leftSecondSignal = Signals(true);
        main.rightFirstSignal = Signals(false);
        main.rightSecondSignal = Signals(true);
        main.powerUps = new[] { "Allgreen", "FuelCan", "NOS" }.Select(hittedObj =>
        {
            var powerUp = Add<MeshRenderer>().gameObject;
            powerUp.AddComponent<BoxCollider>();
            var script = powerUp.AddComponent<PowerUpScript>();
            script.hittedObj = hittedObj;
            script.main_script = main.gameObject;
            return powerUp;
        }).ToArray();
        main.fuel_icon = new GameObject();
        main.retryPanel = new GameObject();
        main.skip_Popup = new GameObject();
        main.life_Popup = new GameObject();
        // One Button object serves as both main.video_btn and ui.videoBtn, so a change made
        // through either shows on the screen's video button.
        main.video_btn = ui.videoBtn = Add<Button>();
        main.leftTap = new GameObject();
        main.rightTap = new GameObject();
        main.ExitPanel = new GameObject();
        main.instPanel = new GameObject();
        main.Loader = new GameObject();
        main.LoadingBar = Add<Image>().transform;
        main.powerUpsRot = new GameObject();
        ui.pauseBut = new GameObject();
        ui.useFuelBtn = Add<Button>();
        ui.bg_Sound = Add<AudioSource>().gameObject;
        ui.bg_Sound.GetComponent<AudioSource>().Play();
        ui.crash_Sound = Add<AudioSource>().gameObject;
        ui.click_Sound = Add<AudioSource>().gameObject;
        ui.goverPage = new GameObject();
        // The game-over page starts hidden, so the panels line lists it only once it is set
        // active.
        ui.goverPage.SetActive(false);
        ui.retry_govertxt = Add<Text>();
        ui.MainCam = Add<CameraBlur>().gameObject;
        // All references are set before this first frame, which runs Start on each behaviour whose
        // object is active and then one Update, so the first Screen shows a started scene.
        Engine.Frame(Dt);
    }

    public static void Main()
    {
        var host = new Host();
        Console.WriteLine(host.Screen());
        // Reads until the input ends, where ReadLine returns null; each line is trimmed before it
        // is matched.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(host.Do(line.Trim()));
    }

    void Wait(float seconds)
    {
        // The frame count is rounded, so "wait 0.35" gives 21 frames and anything under half a
        // frame gives none.
        for (int i = (int)MathF.Round(seconds / Dt); i > 0; i--)
            Engine.Frame(Dt);
    }

    // The car enters the power-up as the engine's physics would: only while it is shown and its
    // collider is on.
    string Pickup(int index, GameObject car)
    {
        // Indexes follow the constructor's order: 0 Allgreen, 1 FuelCan, 2 NOS.
        var powerUp = main.powerUps[index];
        if (!powerUp.activeSelf || !powerUp.GetComponent<Collider>().enabled)
            return "that power-up is not there\n";
        // No frame runs here; every behaviour on the power-up gets OnTriggerEnter with the car's
        // collider, so the effect shows on the screen returned straight after.
        powerUp.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        return "";
    }

    // A button of the retry panel: a disabled one ignores the tap.
    string Click(Button button, string name, Action listener)
    {
        // Gives a bare message without the screen when the tap is refused.
        if (!main.retryPanel.activeSelf)
            return "the retry panel is not shown";
        if (!button.interactable)
            return $"the {name} button is disabled";
        listener();
        return Screen();
    }

    public string Do(string line)
    {
        string said = "";
        switch (line)
        {
            case "up left": main.OnleftMouseUp(); break;
            case "up right": main.OnrightMouseUp(); break;
            case "down left": main.OnleftMouseDown(); break;
            case "down right": main.OnrightMouseDown(); break;
            // The fuel can and Allgreen are entered by the left car, NOS by the right car.
            case "pickup fuel": said = Pickup(1, leftCar); break;
            case "pickup allgreen": said = Pickup(0, leftCar); break;
            case "pickup nos": said = Pickup(2, rightCar); break;
            case "key escape":
                // The key counts as pressed for exactly one frame: the frame's Update sees
                // GetKeyDown, and Frame clears the key at its end.
                Input.Press(KeyCode.Escape);
                Engine.Frame(Dt);
                break;
            case "click retry":
                // Retry is accepted from either the retry panel or the game-over page; both are
                // hidden before retryFun runs.
                if (!main.retryPanel.activeSelf && !ui.goverPage.activeSelf)
                    return "retry is not shown";
                main.retryPanel.SetActive(false);
                ui.goverPage.SetActive(false);
                main.retryFun();
                break;
            case "click fuel": return Click(ui.useFuelBtn, "fuel", main.useFuel_Fun);
            case "click video": return Click(ui.videoBtn, "video", main.video_Fun);
            default:
                string[] words = line.Split(' ');
                // Matches exactly three words, such as "reach left first"; any other count falls
                // to the other branches.
                if (words is ["reach" or "pass", "left" or "right", "first" or "second"])
                {
                    // The lane's car enters or leaves that signal.
                    var signal = words[1] == "left"
                        ? (words[2] == "first" ? main.leftFirstSignal : main.leftSecondSignal)
                        : (words[2] == "first" ? main.rightFirstSignal : main.rightSecondSignal);
                    // Only the first of the signal's three objects gets the message, the same one
                    // Lane reads the colour from.
                    signal[0].SendMessage(words[0] == "reach" ? "OnTriggerEnter" : "OnTriggerExit",
                        (words[1] == "left" ? leftCar : rightCar).GetComponent<Collider>());
                }
                else if (words is ["wait", var time] && float.TryParse(time, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    Wait(seconds);
                else
                    return "unknown command: " + line;
                break;
        }
        // said is empty unless a pickup was refused, in which case its message comes before the
        // screen.
        return said + Screen();
    }

    string Lane(string name, bool gameOver, bool hold, GameObject traffic, Animator crash, string crashInt,
        GameObject tap, Animator police, GameObject[] first, GameObject[] second)
    {
        // Only exact red reads "red"; every other colour reads "green".
        string colour(GameObject[] signal) => signal[0].GetComponent<Renderer>().material.color == Color.red ? "red" : "green";
        // A lane reads "stopped" when the whole game is over, when that lane is over, or when it
        // is held.
        return $"{name}: {(main.GameOver || gameOver || hold ? "stopped" : "moving")} at {MathF.Round(traffic.transform.eulerAngles.x)} deg"
            + $", crash {crash.GetInteger(crashInt)}, tap {(tap.activeSelf ? "shown" : "hidden")}"
            + $", police {(police.gameObject.activeSelf ? "shown" : "hidden")} {police.GetInteger("policeInt")}"
            + $", signals {colour(first)} {colour(second)}";
    }

    public string Screen()
    {
        // The index pairs each name with the power-up at the same position; a power-up is listed
        // only while it is active with its renderer on.
        var shown = new[] { "allgreen", "fuel", "nos" }.Where((name, i) =>
            main.powerUps[i].activeSelf && main.powerUps[i].GetComponent<Renderer>().enabled);
        // Panels appear in this fixed order, and only the active ones are joined.
        var panels = new[] {
            (main.retryPanel, "retry: " + ui.retry_govertxt.text),
            (ui.goverPage, $"game over: {main.Gover_text.text} {main.gover_Best_ScrTxt.text} {main.pause_Cur_ScrTxt.text}"),
            (main.ExitPanel, "exit") }.Where(p => p.Item1.activeSelf).Select(p => p.Item2);
        return string.Join("\n",
            $"{main.Scr_Text.text} | {main.dist_text.text} | {main.pause_Best_ScrTxt.text} | Fuel : {main.fuel_text.text}",
            Lane("left ", main.leftGameOver, main.leftHold, main.leftTraffic, main.leftCrash, "leftInt",
                main.leftTap, main.leftPolice, main.leftFirstSignal, main.leftSecondSignal),
            Lane("right", main.rightGameOver, main.rightHold, main.rightTraffic, main.rightCrash, "rightInt",
                main.rightTap, main.rightPolice, main.rightFirstSignal, main.rightSecondSignal),
            "power-ups: " + string.Join(" ", shown),
            "loader: " + (main.Loader.activeSelf ? $"shown, {main.LoadingBar.GetComponent<Image>().fillAmount:0.00}" : "hidden"),
            "panels: " + string.Join(" | ", panels),
            $"fuel button: {(ui.useFuelBtn.interactable ? "enabled" : "disabled")} \"{main.fuel_useTxt.text}\""
                + $" | video button: {(ui.videoBtn.interactable ? "enabled" : "disabled")}");
    }
}
