using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class handles character creation screen on new login.
/// </summary>
public class ChooseHeroLogin : MonoBehaviour {
    
    /// <summary>
    /// Object of the dark screen that we dim the background.
    /// </summary>
    public GameObject mask;
    /// <summary>
    /// Object of finger.
    /// </summary>
    public GameObject hand;
    /// <summary>
    /// Object of male selection.
    /// </summary>
    public GameObject chooseMale;
    /// <summary>
    /// Object of female selection.
    /// </summary>
    public GameObject choseFemale;
    public GameObject objActiveMale, objActiveFemale;
    public Button btMale, btFemale, btConfirm, btRandom;

    /// <summary>
    /// Whether the gender selection step is complete.
    /// </summary>
    public bool isTutorialGender;
    /// <summary>
    /// Object for entering the character name.
    /// </summary>
    public GameObject objName;
    /// <summary>
    /// Whether the character's name is created.
    /// </summary>
    public bool isTutorialName;
    /// <summary>
    /// Confirm that the game object is created.
    /// </summary>
    public GameObject objConfirm;
    /// <summary>
    /// RectTransform of the finger, used to position it on the UI.
    /// </summary>
    private RectTransform recTra;
    /// <summary>
    /// The Canvas component is responsible for drawing parts of a 2D user interface
    /// </summary>
    private Canvas canvasLayer;
    /// <summary>
    /// InputField class for entering username.
    /// </summary>
    public InputField ifName;
    /// <summary>
    /// Object shown for the male character when choosing a character.
    /// </summary>
    public GameObject charBoy;
    /// <summary>
    /// Object shown for the female character when choosing a character.
    /// </summary>
    public GameObject charGirl;
    /// <summary>
    /// Variables used when selecting each character (Male: 1; Female: 0;)
    /// </summary>
    private int gender;
    /// <summary>
    /// Variables to check whether user has selected Gender or not
    /// </summary>
    private bool isChoose;

    /// <summary>
    /// Variables to store the coordinates of the vector of the location of the finger. Gender Selection
    /// </summary>
    private Vector3 positionChooseGender = new Vector3(-300, -9, 0);
    /// <summary>
    /// Variables to store the coordinates of a vector
    /// </summary>
    private Vector2 potitionChooseName = new Vector2(-119, -31);
    /// <summary>
    /// Variables to save the coordinates of the vector of the finger. Role Selection role
    /// </summary>
    private Vector2 positionConform = new Vector3(-89, 28);

    private  string[]  listName = new string[]{"WarHawk", "Kladenstien", "Audacity", "JackSparrow" , "Slayer", "InfernalHeir", "SilentBang", "DarkLord", "NoTolerance", "Dexterz",
        "BeoWulf", "LoneWalker", "Horseman", "GunnerBomb", "BloodBeard", "LastSamurai",
        "Princess", "FallenAngel", "Hraefn", "PrettyToDie", "CatWoman", "SniperFemme", "Zeldarian", "CursedWings", "IceQueen", "Songbird", "LadyPhantom",
        "Warrior", "Ninjapyjamas", "Mistake", "SomeTacos", "12Nuns", "PolarBear", "aDistraction", "XBoxShutDown", "RollBarrelz", "Something", "NamesRGone",
        "Error404212", "CerealKillah", "DeathWish23", "Seekdes223", "Mercy447", "ElNino253", "Freaking", "NineTees221", "Facepalms239", "KungFu777", "BrainAxe",
        "PlzJustDie", "Gridlock", "Chill", "AlQaholic", "Hearted666", "Master", "Ghostly", "Bruiser", "Punisher", "HeavyHands", "KnockOut", "Studd", "Punk",
        "WildThing", "Superhuman", "Disgusting", "Filthy", "Dangerous", "Desiel", "Strong", "Amazing", "Excellent", "BigBang", "AnkleBreaker", "TheFreak",
        "RiotBoy", "Dumpster", "Killer", "Superhuman", "TheAmazon", "Beautiful", "ElDiablo", "Snow Man", "Hopeless", "Renegade", "Blue Print", "The Ruler", "Foe",
        "President", "Politician", "Cupid", "The Jokester", "Chokester", "Bone Snapper", "The Dentist", "TheBone", "Emotionless", "The Bloody", "Famous", "Rich",
        "Chemist", "The Ghost", "The Battler", "TheCigar", "Sugar", "The Dancer", "Moon Walker", "Grown Up", "Shorty", "FastandLoud", "The Storm", "CalmB4Storm",
        "The Pimp", "Instigator", "*Nasty", "Solider", "Bad Guy", "Good Girl", "Professional", "Superbleeder", "Turn On", "Kool Aid", "JavelinFangz", "The Hype",
        "YellowwTeeef", "Luckiest", "Ridiculous", "The Sad Man", "Never Lonely", "Abandon", "RolerCoaster", "Emo\u00A0", "Degenerate", "NextStore", "Romeo", "INRI\u00A0",
        "Star", "Ghetto", "Belly Dancer", "Freak Out", "BestFriend", "Slow Jammer", "PhiSlamma", "NiceandSlow", "Bad Girl", "Simple\u00A0", "Superman", "Supreme",
        "Flash Gordon", "Time Machine", "Suicide", "The Preacher", "ThePreachers", "Damians Wife", "Perfect", "Adda2ude", "TheGiant", "AntiGhandi", "EscapeArtist",
        "Big Ballin", "FlyChinease", "ThickGirl", "The Cheater", "Naked", "ThePrinciple", "Valadic", "The Drop out", "Renegade", "Historic", "Manly", "2Tough2Handl",
        "Magnificant", "Red Neck", "SpoiledAngel", "Sweet Chic", "Spiffy", "WhozYoDaddy", "WhiteBoy", "Outofcontrol", "Princess", "Dirty", "Barbieish", "The Grinch",
        "Pilot", "AngelofEmo", "LittleGirl", "WhoGivsAShT", "Nonickname", "Hells Angel\u00A0", "HeavensDevil", "Concieted", "PlayboyBunny", "TheRing", "King", "SickNTwisted",
        "The Demented", "OneofAKind", "The Ace", "TripleThreat", "Dominance", "The Finisher", "EndofTheLine", "The Ultimate", "Magician", "Warlord", "TheSurprise", "Tough Guy",
        "The Reaper", "The Fallen", "Unforgiven", "CountryDream", "King", "Queen", "Moonwalker", "Colossal", "Fastball", "Speed Demon", "One Punch", "Glass Jaw", "HandsOfSteel",
        "Wizard", "Pure Grit", "CelticWizard", "True Born", "NextLevel", "The Finest", "Pure", "Solo", "Dragon", "Solid", "Tainted", "Senator", "Sinister", "El Bandit",
        "Capitalizer", "Monkey Man", "Wizard", "Dragoon", "Reaper", "Ninpo", "Gremlin", "Thunderball", "The Beast", "The Crippler", "Babyface", "Bad Boy", "Sugar", "KNOCK OUT",
        "Technician", "Kombo King", "The Assassin", "Black Widow", "Crazy Legs", "Pitbull", "Bulldog", "The Warrior", "TheWarhammer", "The Hammer", "Gangsta", "The Iceman", "Mr Freeze",
        "The Monster", "Man of Stone", "Godzilla", "King Kong", "Red Hot", "Thunder", "Meltdown", "TheNightmare", "Taxet", "Techreon", "Teleiologist", "Teleiosaur", "Tellus", "Temblor", "Temugin",
        "Terminator", "Terminus", "Terraman", "Terrax", "Terror Inc", "TerryMcginni", "Test Master", "Tester", "Solovar", "Son Of Satan", "SonOfSaturn", "SonOfVulcan", "Songoku", "Soulfire", "Space Ghost",
        "SpacePhantom", "Speed Demon", "SpeedSaunder", "Speedball", "SpencerSmyth", "Spider Girl", "Spider Ham", "Spider Man", "Satana", "Satannish", "Satanus", "Saturn Girl", "Saturn Queen", "Saturnyne",
        "Sauron", "Savitar", "Scalphunter", "Scarecrow", "Scarlet", "Scarlet", "Bender", "Big Papa", "Bowser", "Bruise", "Cannon", "Clink", "Cobra", "Colt", "Crank", "Creep", "Daemon", "Decay", "Diablo",
        "Doom", "Dracula", "Dragon", "Fender", "Fester", "Fisheye", "Flack", "Gargoyle", "Grave", "Gunner", "Hash", "Hashtag", "Indominus", "Ironclad", "Killer", "Knuckles", "Lynch", "Mad Dog", "ODoyle",
        "Psycho", "Ranger", "Ratchet", "Reaper", "Rigs", "Ripley", "Roadkill", "Ronin", "Rubble", "Sasquatch", "Scar", "Shiver", "Skinner", "SkullCrusher", "Slasher", "Steelshot", "Surge", "Sythe", "Trip",
        "Trooper", "Tweek", "Vein", "Void", "Wardon", "Wraith", "Zero"};
        

    /// <summary>
    /// Polls the field every frame. The first time any text appears, the finger moves to the
    /// confirm button; isTutorialName keeps this from running twice.
    /// </summary>
    void Update()
    {
        if (ifName.text.Length > 0 && !isTutorialName)
        {
            isTutorialName = true;
            OpenChooseConfirm();
        }
    }

    void Start()
    {
        btMale.onClick.AddListener (()=> {
            ChooseHero (Config.MALE);
        });
        btFemale.onClick.AddListener (()=> {
            ChooseHero (Config.FEMALE);
        });
        btRandom.onClick.AddListener (()=> {
            ClickRandomName ();
        });
        btConfirm.onClick.AddListener (()=> {
            ClickConfirm ();
        });
        // The gender and name steps are shown with the dimming mask on. The mask stays on until
        // OpenChooseConfirm turns it off.
        GameManager.instance.sceneGA = "Disconect login";
        this.mask.SetActive(true);
        OpenChooseGender();
        GAManager.StartSession();
        // The default is female, so confirming without pressing a gender button registers a female
        // hero. Only the character model is switched here; neither objActive highlight is set.
        gender = Config.FEMALE;
        charGirl.SetActive(true);
        charBoy.SetActive(false);
    }

    public void ClickRandomName()
    {
        // The int overload of Random.Range excludes its maximum, so the index stays within 0 to
        // Length - 1.
        int indexName = Random.Range(0, listName.Length);
        ifName.text = listName[indexName];
        // A random name advances the tutorial the same way typing does. This covers the frame
        // before Update would see the text.
        if(!isTutorialName)
        {
            isTutorialName = true;
            OpenChooseConfirm();
        }
    }

    /// <summary>
    /// Variables used when selecting each character (Male: 1; Female: 0;)
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void ChooseHero(int id)
    {
        // ChooseHero treats 0 as female and 1 as male. Config.FEMALE and Config.MALE must hold
        // those values for the buttons to swap the model and highlight. Any other id still changes
        // gender and advances the tutorial.
        isChoose = true;
        gender = id;
        if (gender == 0)
        {
            charBoy.SetActive(false);
            charGirl.SetActive(true);
            objActiveMale.SetActive(false);
            objActiveFemale.SetActive(true);
        }
        else if (gender == 1)
        {
            charBoy.SetActive(true);
            charGirl.SetActive(false);
            objActiveMale.SetActive(true);
            objActiveFemale.SetActive(false);
        }
        // Only the first gender pick moves the finger. Switching gender again later leaves the
        // tutorial where it is.
        if (!isTutorialGender)
        {
            isTutorialGender = true;
            OpenChooseName();
        }
    }

    /// <summary>
    /// Role confirmation after entering a name on the game. 
    /// Condition check. The name must be 3 to 12 characters long.
    /// </summary>
    public void ClickConfirm()
    {
        // Length counts UTF-16 characters, including spaces. For example, "Foe" (3) is accepted
        // and "Al" (2) shows the dialog.
        if (ifName.text.Length >= 3 && ifName.text.Length <= 12)
        {
            // Any gender other than 1 is tracked as a girl login.
            if (gender == 1)
            {
                GAManager.TrackEvent("Tutorial", "Login", "Boy_Login");
            }
            else
            {
                GAManager.TrackEvent("Tutorial", "Login", "Girl_Login");
            }
            GameManager.instance.gameConnector.requestServer.RegisterDefault(gender, 0, ifName.text);
        }
        else if (ifName.text.Length <= 2)
        {
            DialogBehaviour.Instance.ShowDialog("SYSTEM", "Your name must be 3-12 characters");
        }
    }

    /// <summary>
    /// Function to load gender selection components.
    /// </summary>
    private void OpenChooseGender()
    {
        // worldPositionStays is false, so the local position set next is measured from the new
        // parent.
        hand.transform.SetParent(chooseMale.transform, false);
        recTra = hand.GetComponent<RectTransform>();
        recTra.localPosition = positionChooseGender;
        // The -1 on both axes turns the finger upside down and mirrors it, so it points at the
        // target.
        hand.transform.localScale = new Vector3(-1, -1, 1);

        // GraphicRaycaster needs a Canvas on the same object, so after it is added the
        // GetComponent call below finds one. Without a raycaster, this lifted canvas would not
        // receive clicks.
        chooseMale.AddComponent<GraphicRaycaster>();
        canvasLayer = chooseMale.GetComponent<Canvas>();
        // overrideSorting takes this canvas out of its parent's draw order. Moving it to the
        // tutorial layer draws it above the mask.
        canvasLayer.overrideSorting = true;
        canvasLayer.sortingLayerName = Config.LAYER_TUTORIAL;

        choseFemale.AddComponent<GraphicRaycaster>();
        canvasLayer = choseFemale.GetComponent<Canvas>();
        canvasLayer.overrideSorting = true;
        canvasLayer.sortingLayerName = Config.LAYER_TUTORIAL;

    }

    /// <summary>
    /// Function to load character name components.
    /// </summary>
    private void OpenChooseName()
    {
        // Same setup as the gender step, now pointing at the name field. It runs once, from the
        // first ChooseHero call.
        hand.transform.SetParent(objName.transform, false);
        recTra = hand.GetComponent<RectTransform>();
        recTra.localPosition = potitionChooseName;
        hand.transform.localScale = new Vector3(-1, -1, 1);

        objName.AddComponent<GraphicRaycaster>();
        canvasLayer = objName.GetComponent<Canvas>();
        canvasLayer.overrideSorting = true;
        canvasLayer.sortingLayerName = Config.LAYER_TUTORIAL;
    }
    /// <summary>
    /// Function to load role confirmation components.
    /// </summary>
    private void OpenChooseConfirm()
    {
        hand.transform.SetParent(objConfirm.transform, false);
        recTra = hand.GetComponent<RectTransform>();
        recTra.localPosition = positionConform;
        hand.transform.localScale = new Vector3(-1, -1, 1);

        objConfirm.AddComponent<GraphicRaycaster>();
        canvasLayer = objConfirm.GetComponent<Canvas>();
        canvasLayer.overrideSorting = true;
        canvasLayer.sortingLayerName = Config.LAYER_TUTORIAL;
        // On the last step the mask is removed, so the whole screen is usable again.
        this.mask.SetActive(false);
    }
}
