/*
 * Plays a game's scenes as a console host. Main passes each line of standard input to Run, which
 * acts on the first word; each case's guard checks the word count, and a line that fails every
 * guard is reported as an unknown command. Load destroys the current objects through
 * SceneManager.LoadScene and then rebuilds one of three scenes, wiring script fields the way a
 * scene file would. Other commands find objects by name, call their handlers with SendMessage, set
 * Input, PlayerPrefs or the next ad result, and advance time with Engine.Frame. Scripts get Start
 * only during a frame, not when a scene loads.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

// The host's part, as Unity plays the game's scenes: it loads a scene with its objects wired as
// the scene file would, and plays the commands read from standard input, one a line.
public static class Program
{
    public static void Main()
    {
        string line;
        // Reading stops at the end of input, when ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, and leading or trailing spaces vanish; tabs and
        // other whitespace stay inside the words.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // The tap's x defaults to mid-screen: 1080 / 2 = 540 with the shown Screen.width.
        // ControllerCar counts 540 as the right half, since 540 is not below 540.
        float x = Screen.width / 2f;
        int count;
        ShowResult result;
        // A blank or all-space line does nothing.
        if (w.Length == 0)
        {
            return;
        }
        switch (w[0])
        {
            case "scene" when w.Length == 2:
                Load(w[1]);
                break;
            case "pref" when w.Length > 2:
                // Every word between the command and the last word forms the key, joined with
                // single spaces. "pref Map 1" stores the int 1 under "Map", and "pref Music on"
                // stores the string "on". A last word that parses as an int is stored as an int,
                // so "007" becomes 7.
                string key = string.Join(" ", w, 1, w.Length - 2);
                if (int.TryParse(w[w.Length - 1], out count)) { PlayerPrefs.SetInt(key, count); }
                else { PlayerPrefs.SetString(key, w[w.Length - 1]); }
                break;
            // A count of zero or less runs no frame. A count that doesn't parse falls through to
            // the unknown-command case.
            case "frames" when w.Length == 2 && int.TryParse(w[1], out count):
                for (int i = 0; i < count; i++) { Engine.Frame(); }
                break;
            // && binds tighter than ||. So two words tap at the default x, and three words need a
            // third word that parses as an invariant-culture number, as in "click Click 100".
            case "click" when w.Length == 2 || w.Length == 3 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x):
                Click(w[1], x);
                break;
            case "enter" when w.Length == 2:
            case "exit" when w.Length == 2:
                // Both lookups run even when the first fails, so each missing name is reported.
                // The trigger goes to the object named Selector and carries the named car's
                // Collider, which is null if the car has none.
                GameObject selector = Named("Selector"), car = Named(w[1]);
                if (selector != null && car != null)
                {
                    selector.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", car.GetComponent<Collider>());
                }
                break;
            case "hit" when w.Length == 2 || w.Length == 3:
                // The second object defaults to Player. Each side gets a Collision naming the
                // other, and the first-named side is sent its message first.
                GameObject a = Named(w[1]), b = Named(w.Length == 3 ? w[2] : "Player");
                if (a != null && b != null)
                {
                    a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
                    b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
                }
                break;
            case "press" when w.Length == 2:
                // Named has already reported a missing object; an object without a
                // VirtualButtonBehaviour is passed over silently.
                VirtualButtonBehaviour button = Named(w[1])?.GetComponent<VirtualButtonBehaviour>();
                if (button != null) { button.Press(); }
                break;
            // The chosen result applies only to the next Advertisement.Show, which then resets it
            // to Finished.
            case "ad" when w.Length == 2 && Enum.TryParse(w[1], out result):
                Advertisement.nextResult = result;
                break;
            // print has no guard, so any extra words are ignored.
            case "print":
                Print();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Finds only an active object that has not been destroyed, taking the first with that name in
    /// creation order. A miss prints a line and returns null.
    /// </summary>
    static GameObject Named(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine("no object " + name);
        }
        return found;
    }

    // A tap: Input reports the press for one frame; OnMouseDown and OnMouseUp go to the object
    // when it has a Collider.
    static void Click(string name, float x)
    {
        GameObject target = Named(name);
        if (target == null)
        {
            return;
        }
        // ControllerCar reads only x, so y is left at 0.
        Input.mousePosition = new Vector3(x, 0);
        Input.buttonDown = true;
        // The mouse messages are sent before the frame, so the target's handlers run ahead of
        // every Update in it.
        if (target.GetComponent<Collider>() != null)
        {
            target.SendMessage("OnMouseDown");
            target.SendMessage("OnMouseUp");
        }
        Engine.Frame();
        // Clearing the flag after one frame makes GetMouseButtonDown true for that frame only.
        Input.buttonDown = false;
    }

    /// <summary>
    /// Lists every object in Engine.objects in creation order, so prefabs never appear, because
    /// Prefab removes them from the list. Prefs follow in key order, as SortedDictionary keeps
    /// them, and positions print with at most two decimals.
    /// </summary>
    static void Print()
    {
        foreach (GameObject o in Engine.objects)
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            AudioSource audio = o.GetComponent<AudioSource>();
            Console.WriteLine(o.name + (o.activeSelf ? " on " : " off ") + o.transform.position
                + (text != null ? " text \"" + text.text + "\"" : "")
                + (image != null ? " sprite " + (image.sprite == null ? "none" : image.sprite.name) : "")
                + (audio != null ? (audio.isPlaying ? " playing" : " silent") : ""));
        }
        foreach (var pref in PlayerPrefs.values)
        {
            Console.WriteLine("pref " + pref.Key + " = " + pref.Value);
        }
    }

    static void Load(string name)
    {
        // The cast gives the inner conditional a delegate type, which method groups alone lack.
        Action build = name == "Shop" ? Shop : name == "Game" ? Game : name == "Card" ? (Action)Card : null;
        // An unknown scene name leaves the current scene standing.
        if (build == null)
        {
            Console.WriteLine("no scene " + name);
            return;
        }
        // The old scene's objects are destroyed before the new ones are built, and no new script
        // runs Start until the next frame.
        SceneManager.LoadScene(name);
        build();
        Console.WriteLine("scene " + name);
    }

    static GameObject Add(string name, params Type[] types)
    {
        return new GameObject(name, types);
    }

    /// <summary>
    /// A child is active in the hierarchy only while its parent is, and Destroy removes it along
    /// with the parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        GameObject child = Add(name, types);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// An inactive object is invisible to GameObject.Find, and its scripts get neither Start nor
    /// Update.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject hidden = Add(name);
        hidden.SetActive(false);
        return hidden;
    }

    // A template kept out of the scene.
    static GameObject Prefab(string name, params Type[] types)
    {
        // Once off the list, the template is out of reach of Find, frames, Print and LoadScene's
        // teardown. Only the copies made by Instantiate join the scene.
        GameObject prefab = Add(name, types);
        Engine.objects.Remove(prefab);
        return prefab;
    }

    // A sound that plays as it appears.
    static GameObject Sound(string name)
    {
        // Instantiate copies components member by member, so each clone's AudioSource starts with
        // isPlaying already true.
        GameObject sound = Prefab(name, typeof(AudioSource));
        sound.GetComponent<AudioSource>().Play();
        return sound;
    }

    /// <summary>
    /// The sprite carries only a name, which is what Print shows.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// Builds the Shop scene. A single Coins text is shared by every buyer, and the three cars sit
    /// 12 apart under Cars.
    /// </summary>
    static void Shop()
    {
        Add("Music", typeof(MusicMainScene), typeof(AudioSource));
        Text coins = Add("Coins", typeof(Text)).GetComponent<Text>();
        Text nameCar = Add("NameCar", typeof(Text)).GetComponent<Text>();
        GameObject cars = Add("Cars");
        string[] names = { "Classic", "Taxi", "Sport" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject car = Child(cars, names[i], typeof(CharCarShop), typeof(Animation), typeof(Collider));
            car.tag = "Car";
            car.transform.position = new Vector3(12 * i, 0);
            // Classic gets x 0 and posCar -84, Taxi gets x 12 and -96, and Sport gets x 24 and
            // -108.
            car.GetComponent<CharCarShop>().posCar = -84 - 12 * i;
        }
        GameObject select = Add("SelectButton");
        Child(select, "SelectBack", typeof(Image));
        BuyCar buy = Add("BuyCar", typeof(BuyCar), typeof(Collider), typeof(AudioSource)).GetComponent<BuyCar>();
        buy.selectButton = select;
        buy.AudioSuccess = Sound("AudioSuccess");
        buy.coins = coins;
        buy.nameCar = nameCar;
        // The enter and exit commands look this object up by the name Selector.
        ChoiseCar choise = Add("Selector", typeof(ChoiseCar), typeof(Collider), typeof(AudioSource)).GetComponent<ChoiseCar>();
        choise.openCar = select;
        choise.buyCar = buy.gameObject;
        choise.Cars = cars;
        choise.thisOne = Blank("thisOne");
        choise.SelectCar = Blank("SelectCar");
        choise.NameCars = nameCar;
        foreach (string location in new[] { "City", "Desert" })
        {
            Add(location, typeof(Animation));
            BuyLocations buyLocation = Add("Buy" + location, typeof(BuyLocations), typeof(Collider), typeof(AudioSource)).GetComponent<BuyLocations>();
            // Each location gets its own hidden select object, its own success sound and a name
            // text holding the location's name.
            buyLocation.selectButton = Hidden("Select" + location);
            buyLocation.AudioSuccess = Sound("AudioSuccess");
            buyLocation.coins = coins;
            buyLocation.nameLocation = Add(location + "Name", typeof(Text)).GetComponent<Text>();
            buyLocation.nameLocation.text = location;
        }
        GetCoins getCoins = Add("GetCoins", typeof(GetCoins), typeof(Collider), typeof(AudioSource)).GetComponent<GetCoins>();
        Child(getCoins.gameObject, "GetCoinsBack", typeof(Image));
        getCoins.Done = Blank("Done");
        getCoins.coins = coins;
    }

    // A piece of the road that scrolls toward the player and is removed past des.
    static GameObject Scrolling(string name)
    {
        GameObject piece = Prefab(name, typeof(MoveMap), typeof(Collider));
        piece.GetComponent<MoveMap>().des = -100;
        return piece;
    }

    /// <summary>
    /// Makes a car prefab tagged Cars or FastCars, with its Delete point at -100, the same as the
    /// road's des.
    /// </summary>
    static GameObject Car(string name, string tag)
    {
        GameObject car = Prefab(name, typeof(MoveCars), typeof(Rigidbody), typeof(Collider));
        car.tag = tag;
        car.GetComponent<MoveCars>().Delete = -100;
        return car;
    }

    /// <summary>
    /// Builds the Game scene. The player starts at z -20, the middle of the three lanes that
    /// ControllerCar allows between -13 and -27.
    /// </summary>
    static void Game()
    {
        Add("plane", typeof(Collider));
        GameObject player = Add("Player", typeof(PlayerLose), typeof(Rigidbody), typeof(Collider));
        player.tag = "Player";
        player.transform.position = new Vector3(-40, 0.35f, -20);
        player.GetComponent<PlayerLose>().poof = Prefab("poof");
        player.GetComponent<PlayerLose>().PlayerMusicBrake = Sound("PlayerMusicBrake");
        // The Click object's AudioSource is playing from the start.
        Add("Click", typeof(ControllerCar), typeof(AudioSource)).GetComponent<AudioSource>().Play();
        Level level = Add("Level", typeof(Level)).GetComponent<Level>();
        level.DeadBlock = Scrolling("DeadBlock");
        level.Coins = Scrolling("Coin");
        // Range(0, 9) yields 0 to 8, so the cars are Car0 to Car8, and the fast cars are FastCar0
        // and FastCar1.
        level.Cars = Enumerable.Range(0, 9).Select(i => Car("Car" + i, "Cars")).ToArray();
        level.FastCars = Enumerable.Range(0, 2).Select(i => Car("FastCar" + i, "FastCars")).ToArray();
        CreateMap map = Add("CreateMap", typeof(CreateMap)).GetComponent<CreateMap>();
        map.Road = Scrolling("Road");
        // CreateMap lays each new road piece 50 along x beyond the previous one.
        map.length = 50;
        Add("MenuLose", typeof(MenuLose)).GetComponent<MenuLose>().PanelLose = Hidden("PanelLose");
        GameObject cloud = Add("Cloud", typeof(MoveClouds));
        cloud.transform.position = new Vector3(0, 30, 0);
        cloud.GetComponent<MoveClouds>().speed = 2;
    }

    /// <summary>
    /// Builds the Card scene: four virtual buttons under ImageTarget, each named after its object,
    /// four hidden content objects and an active "all".
    /// </summary>
    static void Card()
    {
        vb_btn target = Add("ImageTarget", typeof(vb_btn)).GetComponent<vb_btn>();
        foreach (string name in new[] { "01", "02", "03", "04" })
        {
            Child(target.gameObject, name, typeof(VirtualButtonBehaviour)).GetComponent<VirtualButtonBehaviour>().VirtualButtonName = name;
        }
        target.txt = Add("Label", typeof(Text)).GetComponent<Text>();
        target.all = Add("all");
        target.c01 = Hidden("c01");
        target.c02 = Hidden("c02");
        target.c03 = Hidden("c03");
        target.c04 = Hidden("c04");
        item card = Add("item", typeof(item), typeof(Image)).GetComponent<item>();
        card.img = card.GetComponent<Image>();
        card.tel = Link("tel", "tel:+10000000000");
        card.facebook = Link("facebook", "https://www.facebook.com/");
        card.map = Link("map", "https://maps.google.com/?q=0,0");
    }

    /// <summary>
    /// The Collider lets a click command deliver OnMouseDown and OnMouseUp to the link.
    /// </summary>
    static touch_btn Link(string name, string link)
    {
        touch_btn button = Add(name, typeof(touch_btn), typeof(Collider)).GetComponent<touch_btn>();
        button.link = link;
        return button;
    }
}
