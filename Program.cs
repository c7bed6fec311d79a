using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// The start: what the game's first scene does. Boots the engine stand-in, starts the game's core, applies
/// the settings (--server HOST, --port N, --web HOST[:PORT] (the server list, notices and chat posts; the --server host
/// unless told), --account NAME, --save DIR, --enter: press the login panel's enter button, then the character
/// panel's), makes the scene's root objects that the
/// code finds by name, and runs the frame loop until the game quits or --frames N have run.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = -1;
        string web = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
            else if (args[i] == "--save" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
            else if (args[i] == "--server" && i + 1 < args.Length) config.serverIP = config.defaultIP = config.chatServer = Global.serverIP = args[++i];
            else if (args[i] == "--port" && i + 1 < args.Length) Global.serverPort = int.Parse(args[++i]);
            else if (args[i] == "--web" && i + 1 < args.Length) web = args[++i];
            else if (args[i] == "--account" && i + 1 < args.Length) PlatformSDK.Account = args[++i];
            else if (args[i] == "--enter") LoginPanel.AutoEnter = true;
        }

        Engine.Instance.Init();
        Loader.Instance.Init(Application.persistentDataPath);
        config.defaultIP = web ?? config.defaultIP;
        config.chatServer = web ?? config.chatServer;   // the chat lines' posts go to the web host too
        CreateScene();
        if (LoginPanel.AutoEnter)
        {
            MsgDispatch.AddListener(LoginMessage.CREATE_CHARACTER, EnterFirstCharacter);
        }

        FrameLoop.Run(frames);
        return 0;
    }

    /// <summary>The character panel's enter button: enters with the first character of the list, or creates one
    /// (the panel's random name, job and sex) when there is none.</summary>
    static void EnterFirstCharacter(object count)
    {
        UnityEngine.Object.FindObjectOfType<CharacterPanel>().Btn_EnterORCreateClick();
    }

    /// <summary>The first scene's root objects: the SDK bridge with the device's notices, the UI hub with the login, the confirm window, the item tip with its panels and action buttons, the help popup and the buff bar,
    /// the game world, the pools (with the floating tips' label pools), the sound layers, the skill wheel's buttons, the bottom-right menu, the chat feed's line.</summary>
    public static void CreateScene()
    {
        GameObject sdk = new GameObject("AF_Recieve");
        sdk.AddComponent<Recieve>();
        sdk.AddComponent<AndroidNotification>();
        new GameObject("Pool");
        new GameObject("ShadowPool").AddComponent<ObjectPool>().mPrefab = Resources.Load<GameObject>("GameController/Player/Shadow").transform;   // the ground items' shadows
        SoundMgr soundMgr = new GameObject("SoundMgr").AddComponent<SoundMgr>();
        foreach (SoundLayer layer in Enum.GetValues(typeof(SoundLayer)))
        {
            GameObject source = new GameObject("Sound" + layer);   // the scene's sound sources, one a layer
            source.transform.parent = soundMgr.transform;
            soundMgr.m_sounds.Add(source.AddComponent<SoundSource>());
        }

        GameObject game = new GameObject("Game");
        game.SetActive(false);
        game.tag = "MainCamera";
        game.AddComponent<Camera>();
        game.AddComponent<CameraEffect>();
        game.AddComponent<XmlDataParse>();
        game.AddComponent<HookController>();   // beside the XmlDataParse it picks up items through
        game.AddComponent<DisplayGround>();
        GameMsgReceive world = game.AddComponent<GameMsgReceive>();
        world.otherPlayerPrefab = Resources.Load<GameObject>("GameController/Player/OtherPlayer");
        world.MapItemTK2D = Resources.Load<GameObject>("GameController/Player/MapItemTK2D");   // an item on the ground
        game.AddComponent<TaskManager>();

        GameObject ui = new GameObject("UI");
        ui.SetActive(false);
        ui.AddComponent<EquipUtilHelper>();
        ui.AddComponent<AfWindowMgr>();
        ui.AddComponent<VMHotkey>();   // the keyboard's hotkeys, on a device that has one
        ui.AddComponent<ChatVoiceSystem>();   // the chat's voice messages (the GCloud voice SDK)
        GameObject login = new GameObject("Login");   // the hub's login part, which holds the login's controller
        login.transform.parent = ui.transform;
        ui.AddComponent<UIMsgReceive>().Login = login.transform;
        login.AddComponent<LoginController>();
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/ConfirmWindow"), ui.transform);   // the confirm window, with its buttons
        foreach (System.Type window in new[] { typeof(ItemTipPanel), typeof(PubHelp), typeof(BuffController), typeof(ChatVoiceRecordAni) })
        {
            GameObject child = new GameObject(window.Name);
            child.transform.parent = ui.transform;
            child.AddComponent(window);
        }
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/QuickBuy"), ui.transform);   // the quick buy, with its panel of goods
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/FBTaskPanel"), ui.transform);   // the dungeon's task panel, its contents hidden until a dungeon's
        // the item tip's action buttons, by the names its callers give them
        foreach (string name in new[] { "UseButton", "EquipButton", "ShowButton", "DivideButton", "ItensifyButton", "RefineButton", "PrayButton", "SetButton",
            "DestroyButton", "DiscardButton", "PutToAuctionHouseButton", "PutToDepotButton", "PutToEquipButton", "DonateGoodsButton", "ExchangeGoodsButton",
            "TakeOutButton", "PutTransactionButton", "PutInButton", "CancelButton", "ResurrectionButton" })
        {
            GameObject button = new GameObject(name);
            button.transform.parent = ui.transform.Find("ItemTipPanel");
            button.AddComponent<BoxCollider>();
            button.transform.parent.GetComponent<ItemTipPanel>().ButtonArr.Add(button.AddComponent<ItemTipButtonMsg>());
        }

        GameObject[] roots = { game, ui };
        List<Component> scene = new List<Component>(game.GetComponentsInChildren<Component>(true));
        scene.AddRange(ui.GetComponentsInChildren<Component>(true));
        foreach (GameObject root in roots)
        {
            foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                FillSceneFields(behaviour, scene, behaviour is UIMsgReceive || behaviour is GameMsgReceive || behaviour is DisplayGround || behaviour is ItemTipPanel);
            }
            if (root == ui)
            {
                // the minimap's red points, one for each of the fifteen activities it registers
                LittleMap littleMap = ui.GetComponentInChildren<LittleMap>(true);
                littleMap.RedPoints = RedPoints(littleMap.transform, 15);
                // the skill wheel's nine buttons: eight slots and the attack (the last), which the attack button holds
                RotaryContrillers rotary = ui.GetComponentInChildren<RotaryContrillers>(true);
                for (int i = 0; i < 9; i++)
                {
                    RotaryButton button = new GameObject("RotaryButton" + i).AddComponent<RotaryButton>();
                    button.transform.parent = rotary.transform;
                    FillSceneFields(button, scene, false);
                    rotary.ButtonTrans.Add(button);
                }
                AttactButton attack = rotary.AttackButton.AddComponent<AttactButton>();
                attack.rotaryContrillers = rotary;
                attack.rotaryButton = rotary.ButtonTrans[8];
                // the bottom-right menu, with its fifteen function buttons and the eight red points it registers
                GameObject menu = new GameObject("DownController");
                menu.transform.parent = ui.transform;
                DownController down = menu.AddComponent<DownController>();
                for (int i = 0; i < 15; i++)
                {
                    DownCenterButton button = new GameObject("DownCenterButton" + i).AddComponent<DownCenterButton>();
                    button.transform.parent = menu.transform;
                    Resources.BlankArt(button);
                    down.buttonList.Add(button);
                }
                down.RedPoints.AddRange(RedPoints(menu.transform, 8));
                GameObject bagCount = new GameObject("BagCount");   // the bag's bubble: its red point is the label of the slots left
                bagCount.transform.parent = down.buttonList[8].transform;
                down.RedPoints[5].transform.parent = bagCount.transform;
                down.RedPoints[5].AddComponent<UILabel>();
                FillSceneFields(down, scene, false);
                UIMsgReceive hub = ui.GetComponent<UIMsgReceive>();
                // the main screen's controller, which carries the task tracker, shows with the game (UIMsgReceive.InGame, the map's
                // load); the defence dungeon's panel shows in that dungeon only, the quick use with a new item
                hub._MiniTaskController.transform.parent = hub._GamePanelController.transform;
                Resources.BlankArt(hub._MiniTaskController.mTeamItemprefab.AddComponent<TeamSystem_Item_MainUI>());   // the team row it copies
                Resources.BlankArt(hub._GamePanelController.mChangeEquipPanel.mGoods.AddComponent<RewardItem>());   // the new item's slot it copies
                hub._GamePanelController.mChangeEquipPanel.gameObject.SetActive(false);   // the new item's tip shows with a new item
                foreach (GameObject icon in new[] { hub._GamePanelController.mTeamIco, hub._GamePanelController.mTransactionIcon, hub._GamePanelController.BeInviteJoinGuild }) icon.SetActive(false);   // the invitations' icons show with an invitation
                hub._ChatMessage.CheckObj.TipsObj.SetActive(false);   // as the bag check's tip does when it has something to say
                foreach (Component hidden in new Component[] { hub._GamePanelController, hub._SWLCPanel, hub.quick, hub._dialogController, hub._NewDialogControllerSpecial }) hidden.gameObject.SetActive(false);
                hub.JiaZai.AddComponent<UIPanel>();   // the loading tip is a panel of its own, above the others
                hub.Joystick.radius = 60;   // how far the joystick's knob goes, as the scene set it
                hub._ChatMessage.ChatText = Resources.Load<GameObject>("UI/ChatText");   // the feed's line
                hub._GamePanelController.m_prefab_activityIcon = Resources.Load<GameObject>("UI/ActivityIcon").GetComponent<AfButton>();   // an activity's icon
                hub.activityTipPrefab = Resources.Load<GameObject>("UI/ActivityTips");   // an activity's tip
                hub.Res_PowerAnimation = Resources.Load<GameObject>("UI/PowerAnimation");   // a rise of power's animation
                XmlDataParse dialogs = game.GetComponent<XmlDataParse>();   // the NPC dialogs the world looks at before talking to an NPC again
                (dialogs.dialogPanel, dialogs.dialogPanelSpecial) = (hub._dialogController.gameObject, hub._NewDialogControllerSpecial.gameObject);
            }
            root.SetActive(true);
        }
        ui.GetComponentInChildren<PropTipPanel>(true).mBG.gameObject.AddComponent<BoxCollider>();   // the prop tip's background takes touches
        ui.GetComponent<UIMsgReceive>().quick.gameObject.AddComponent<BoxCollider>();   // so does the quick use
        ui.GetComponentInChildren<ChatVoiceRecordAni>().AniObj.SetActive(false);   // the voice recording's animation, shown while recording
        // the floating tips (gains and losses) take their labels from a pool of their name, as the scene's did
        foreach (FloatingTip tips in ui.GetComponentsInChildren<FloatingTip>(true))
        {
            ObjectPool pool = new GameObject(tips.name).AddComponent<ObjectPool>();
            pool.transform.parent = GameObject.Find("Pool").transform;
            pool.mPrefab = Resources.Load<GameObject>("UI/TipsLabel").transform;
            tips.maxCount = 5;
            tips.interval = 0.3f;
            tips.labelHeight = 30;
            tips.startSpeed = 60;
            tips.label_stayTime = 1.5f;
            tips.label_fadeOutTime = 0.5f;
        }
    }

    /// <summary>Red points the scene placed under a part, named by their index, for the part to register.</summary>
    static GameObject[] RedPoints(Transform parent, int count)
    {
        GameObject[] points = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            points[i] = new GameObject("RedPoint" + i);
            points[i].transform.parent = parent;
        }
        return points;
    }

    /// <summary>
    /// The scene wired each root behaviour's objects (its labels, sprites, child objects, the main screen's parts);
    /// the scene is not here, so each such engine or widget field that is empty gets a blank placeholder under
    /// its behaviour, as absent art does, and a field of a game component gets the one the scene already has
    /// (the UI's DisplayGround) unless it was made for another field of this behaviour; the hubs' and the item tip's parts
    /// that are not there yet (UIMsgReceive's main screen, the tip's panels,
    /// DisplayGround's map parts) are
    /// made on new children with the collider a widget is touched through, and their fields filled the same way.
    /// </summary>
    static void FillSceneFields(MonoBehaviour behaviour, List<Component> scene, bool makeParts)
    {
        Resources.BlankArt(behaviour);
        List<Component> made = new List<Component>();
        foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
            bool own = typeof(Component).IsAssignableFrom(field.FieldType) && field.FieldType.Assembly != typeof(GameObject).Assembly;
            if (!serialized || !own || field.GetValue(behaviour) != null || field.FieldType.IsAbstract)
            {
                continue;
            }
            Component wired = scene.Find(c => field.FieldType.IsInstanceOfType(c) && !made.Contains(c));
            if (wired != null)
            {
                field.SetValue(behaviour, wired);
            }
            else if (makeParts)
            {
                GameObject part = new GameObject(field.Name);
                part.transform.parent = behaviour.transform;
                part.AddComponent<BoxCollider>();
                Component added = part.AddComponent(field.FieldType);
                field.SetValue(behaviour, added);
                scene.Add(added);
                made.Add(added);
                if (added is MonoBehaviour)
                {
                    FillSceneFields((MonoBehaviour)added, scene, true);
                }
            }
        }
    }
}
