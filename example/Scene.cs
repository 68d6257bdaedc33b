// The host's part: the scene as the Inspector would have it, built in code, and the player's taps.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Velvomex.Ohsheep.Game;
using Velvomex.Ohsheep.IAP;
using Velvomex.Ohsheep.Iso;
using Velvomex.Ohsheep.Tutorial;
using Velvomex.Ohsheep.Views;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The constructor wires the objects. Run turns each text command into the call that a tap, a
    /// physics trigger or a pause would cause, and returns any output as text. The public fields
    /// expose the main components.
    /// </summary>
    public class Scene
    {
        public readonly GameController gameController;
        public readonly HudPanelViewController hud;
        public readonly TutorialBubbleViewController tutorial;
        public readonly StarterPackViewController offer;
        public readonly NotificationController notifications;
        public readonly ConveyerBeltMovement belt;
        public readonly BottleDetectionHandler detector;
        /// <summary>
        /// The clicker, blocker and cross button are kept for Tap's on-screen checks and for the
        /// commands aimed at them.
        /// </summary>
        private readonly GameObject clicker;
        private readonly Image blocker;
        private readonly StarterPackEventManager crossButton;
        /// <summary>
        /// Counts Pass calls across bottles and boxes, so each passing object gets a unique name,
        /// such as Bottle 1 and then Box 2.
        /// </summary>
        private int passed;

        public Scene()
        {
            Engine.Reset();
            GameObject camera = Make("Main Camera", null);
            // GameController.LateUpdate finds this camera through Camera.main, which looks up the
            // MainCamera tag, and keeps its z of -10 while following.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.localPosition = new Vector3(0, 0, -10);
            Transform prefabs = Node("Prefabs", null);
            // The holder is inactive, so the five dog templates under it stay out of the live
            // scene. DogEntry can still copy them under the dog house.
            prefabs.gameObject.SetActive(false);
            GameObject[] dogs = Enumerable.Range(1, 5).Select(i => Make("Dog" + i, prefabs)).ToArray();

            GameObject world = Make("World", null);
            world.tag = "World";
            TutorialIsoRefs isoRefs = world.AddComponent<TutorialIsoRefs>();
            IsoController iso = Add<IsoController>("Iso", world.transform);
            iso.isoRef = isoRefs;
            iso.houseIsoController = Add<HouseIsoController>("House1", iso.transform);
            isoRefs.house1BlockerContainer = Make("House1BlockerContainer", iso.houseIsoController.transform);
            isoRefs.house1Blocker = Make("House1Blocker", isoRefs.house1BlockerContainer.transform);
            isoRefs.houseBuildingLevel0 = Node("HouseBuildingLevel0", isoRefs.house1BlockerContainer.transform);
            FactoryController factory = Add<FactoryController>("Factory", iso.transform);
            factory.transform.localPosition = new Vector3(4, 2);
            factory.buildingObject = Node("Building", factory.transform);
            factory.factoryBar = Add<Image>("FactoryBar", factory.buildingObject);
            factory.factoryBar.fillAmount = 0f;
            isoRefs.coveyersObject = Make("Conveyers", factory.transform);
            belt = Add<ConveyerBeltMovement>("Belt", factory.transform);
            belt.gameObject.AddComponent<Renderer>();
            factory.conveyerBelts = new[] { belt };
            detector = Add<BottleDetectionHandler>("BottleDetector", belt.transform);
            detector.gameObject.AddComponent<Collider>();
            detector.dropOnRight = true;
            detector.isPickableBottle = true;
            iso.factoryController = isoRefs.factoryController = factory;
            iso.forkLiftersController = Add<ForkLiftersController>("ForkLifters", iso.transform);
            ForkLifter forkLifter = Add<ForkLifter>("ForkLifter1", iso.forkLiftersController.transform);
            forkLifter.transform.localPosition = new Vector3(-3, -2);
            forkLifter.tutorialTargetX = 2f;
            iso.forkLiftersController.forkLifters = new[] { forkLifter };
            isoRefs.tutorialFlockingController = Add<TutorialFlockingController>("RoamingFlock", iso.transform);
            // Runs after the explicit assignments above. Placeholders skips non-null fields, so
            // only the references still empty get blank objects.
            Placeholders(isoRefs);
            DogHouseController dogHouse = Add<DogHouseController>("DogHouse", world.transform);
            dogHouse.dogPrefabs = dogs;

            ViewController views = Make("Canvas", null).AddComponent<ViewController>();
            hud = Add<HudPanelViewController>("HUD", views.transform);
            UIAnimateHUD hudParts = hud.gameObject.AddComponent<UIAnimateHUD>();
            hudParts.upperHUD = Make("UpperHUD", hud.transform);
            // The button starts hidden, so the starterpack command reports nothing to tap until
            // something activates it.
            hud.starterPackButton = Make("StarterPackButton", hudParts.upperHUD.transform, false);
            hud.starterPackTimerText = Add<Text>("StarterPackTimer", hud.starterPackButton.transform);
            hudParts.lowerHUD = Make("LowerHUD", hud.transform);
            TabViewController tabs = Add<TabViewController>("Tabs", hudParts.lowerHUD.transform);
            tabs.tabPanel = Make("TabPanel", tabs.transform, false);
            tabs.tabs = new[] { Make("ResearchTab", tabs.tabPanel.transform), Make("BuildTab", tabs.tabPanel.transform) };
            BuildViewController buildView = Add<BuildViewController>("BuildView", tabs.tabs[1].transform);
            buildView.pages = new[] { Make("HousePage", buildView.transform, false), Make("ShippingPage", buildView.transform, false) };
            buildView.gameObject.SetActive(false);
            tabs.hudViews = new BaseView[] { buildView };
            hud.tabViewController = tabs;
            hud.missionBar = Add<MissionBar>("MissionBar", hud.transform);
            hudParts.missionBar = hud.missionBar.gameObject;
            // One object serves as both the HUD's clicker and the target the tap command checks.
            hudParts.clicker = clicker = Make("Clicker", hud.transform);
            notifications = Add<NotificationController>("Notifications", hud.transform);
            // The same Image is the view's blocker and Tap's gate. It starts hidden, so HUD taps
            // work until something shows it.
            views.blockerView = blocker = Add<Image>("Blocker", views.transform);
            blocker.gameObject.SetActive(false);
            RewardViewController reward = Add<RewardViewController>("Currencies", views.transform);
            reward.currencyTexts = new[] { Add<Text>("GoldenWool", reward.transform), Add<Text>("Cash", reward.transform) };

            tutorial = Add<TutorialBubbleViewController>("TutorialBubbleView", views.transform);
            tutorial.uiAnimateHUD = hudParts;
            tutorial.bigHand = Make("BigHand", tutorial.transform, false);
            tutorial.multipleFingersHand = Make("MultipleFingersHand", tutorial.transform, false);
            tutorial.characterBubbleContainer = Node("CharacterBubbleContainer", tutorial.transform);
            tutorial.characterBubbleContainer.gameObject.SetActive(false);
            tutorial.characterObject = Rect("Character", tutorial.characterBubbleContainer, 120, 160);
            tutorial.characterObject.anchoredPosition = new Vector2(-27, 0);
            tutorial.bubbleObject = Rect("Bubble", tutorial.characterBubbleContainer, 400, 200);
            tutorial.bigTextContainer = Rect("BigText", tutorial.bubbleObject, 360, 160);
            tutorial.bigSpeechBubbleText_Normal = Add<Text>("BigSpeechText", tutorial.bigTextContainer);
            tutorial.bigSpeechBubbleText_Outline = Add<Text>("BigSpeechOutline", tutorial.bigTextContainer);
            tutorial.smallTextContainer = Rect("SmallText", tutorial.bubbleObject, 360, 80);
            tutorial.smallSpeechBubbleText_Normal = Add<Text>("SmallSpeechText", tutorial.smallTextContainer);
            tutorial.smallSpeechBubbleText_Outline = Add<Text>("SmallSpeechOutline", tutorial.smallTextContainer);
            tutorial.bigButtonObject = Make("BigButton", tutorial.bubbleObject, false);
            tutorial.robotMonitor = Rect("RobotMonitor", tutorial.characterBubbleContainer, 60, 40);
            // Each bubble part gets one hidden child per tutorial state.
            tutorial.tutorialBubbleCharacterController = Part<TutorialBubbleCharacterController>(tutorial.characterObject.gameObject);
            tutorial.tutorialBubbleModelController = Part<TutorialBubbleModelController>(Make("Model", tutorial.transform));
            tutorial.tutorialBubbleIlustrationController = Part<TutorialBubbleIlustrationController>(Make("Ilustration", tutorial.transform));

            offer = Add<StarterPackViewController>("StarterPackView", views.transform);
            offer.dogPrefabs = dogs;
            // This fills offerClaimedFlash with a blank Image before the next line sets its color,
            // fully transparent.
            Placeholders(offer);
            offer.offerClaimedFlash.color = new Color(1, 1, 1, 0);
            crossButton = Add<StarterPackEventManager>("CrossButton", offer.transform);
            // The offer starts hidden. The cross button is its child, so claim and close both fail
            // until the offer is shown.
            offer.gameObject.SetActive(false);
            views.hudPanelViewController = hud;
            views.tutorialViewController = tutorial;
            views.rewardViewController = reward;
            hud.starterPackViewController = offer;

            GameObject game = Make("GameController", null);
            game.AddComponent<IAPManager>();
            // AddComponent runs GameController.Awake at once, before these fields are set. Awake
            // only creates its plain controllers, so this order holds.
            gameController = game.AddComponent<GameController>();
            gameController.viewController = views;
            gameController.isoController = iso;
            gameController.dogHouseController = dogHouse;
            gameController.notificationController = notifications;
            // Ticking only after all references are set lets GameController.Start, which creates
            // and starts the tutorial, see the fully wired scene.
            Engine.Tick(Engine.Step);
        }

        /// <summary>Runs one command and returns what it prints.</summary>
        public string Run(string line)
        {
            // Splitting drops repeated spaces. A blank line gives no words and maps to the empty
            // case.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A missing argument counts as 1, so "tap" taps once and "wait" waits one unit.
            string argument = words.Length > 1 ? words[1] : "1";
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    return "";
                case "wait":
                    // The invariant culture makes "0.5" parse the same whatever the machine's
                    // locale. A non-numeric argument makes Parse throw.
                    Engine.Tick(float.Parse(argument, CultureInfo.InvariantCulture));
                    return "";
                case "tap":
                    // Taps stop at the first miss. Example: with "tap 5", if the blocker appears
                    // after the second tap, the third returns the message and the last two never
                    // happen. A count of 0 or less taps nothing.
                    for (int i = int.Parse(argument); i > 0; i--)
                    {
                        string missed = Tap(clicker, true, gameController.OnClickerTapped);
                        if (missed.Length > 0) return missed;
                    }
                    return "";
                case "bubble":
                    return Tap(tutorial.bigButtonObject, false, tutorial.SpeechBubbleClicked);
                case "notification":
                    // Only the first child can be tapped. It is passed to the handler as index 0,
                    // the oldest entry in the notification list.
                    GameObject first = notifications.transform.childCount > 0 ? notifications.transform.GetChild(0).gameObject : null;
                    return Tap(first, true, () => notifications.OnNotificationTapped(0));
                case "starterpack":
                    return Tap(hud.starterPackButton, true, hud.OpenStarterPack);
                case "claim":
                    // The claim animation event is sent by name to the offer object, as an
                    // animation clip would send it.
                    return Tap(offer.gameObject, false, () => offer.gameObject.SendMessage("OfferClaimedAnimationEvent"));
                case "close":
                    return Tap(crossButton.gameObject, false, crossButton.OnPressCrossBtn);
                case "bottle":
                case "box":
                    Pass(words[0] == "bottle");
                    return "";
                case "pause":
                    // OnApplicationPause is private, so it is reached by name with true, as when
                    // the app goes to the background.
                    gameController.gameObject.SendMessage("OnApplicationPause", true);
                    return "";
                case "show":
                    return Engine.PrintScreen();
                default:
                    return "Commands: wait S, tap [N], bubble, notification, starterpack, claim, close, bottle, box, pause, show\n";
            }
        }

        /// <summary>A tap reaches only what is on screen; the blocker covers the HUD.</summary>
        private string Tap(GameObject target, bool inHud, Action tap)
        {
            // A missing or hidden target is never tapped. The blocker stops only HUD targets;
            // bubble, claim and close pass false and ignore it.
            if (target == null || !target.activeInHierarchy || (inHud && blocker.gameObject.activeInHierarchy))
            {
                return "Nothing to tap there.\n";
            }
            tap();
            return "";
        }

        /// <summary>An object on the belt enters the bottle detector, as physics would report it.</summary>
        private void Pass(bool isBottle)
        {
            passed++;
            // Each object is made under the belt, so it sits where the detector's trigger would
            // meet it.
            GameObject passing = Make((isBottle ? "Bottle " : "Box ") + passed, belt.transform);
            if (isBottle)
            {
                passing.tag = "Bottle";
                passing.AddComponent<SheepController>();
            }
            // The detector gets the new Collider, as a trigger enter would pass it.
            detector.gameObject.SendMessage("OnTriggerEnter", passing.AddComponent<Collider>());
            // A box is removed right after detection. A bottle stays under the belt.
            if (!isBottle) Object.Destroy(passing);
        }

        private static GameObject Make(string name, Transform parent, bool active = true)
        {
            GameObject made = new GameObject(name);
            // Passing false keeps the local position, rotation and scale. A null parent makes the
            // object a root.
            made.transform.SetParent(parent, false);
            made.SetActive(active);
            return made;
        }

        private static Transform Node(string name, Transform parent)
        {
            return Make(name, parent).transform;
        }

        private static T Add<T>(string name, Transform parent) where T : Component, new()
        {
            return Make(name, parent).AddComponent<T>();
        }

        private static RectTransform Rect(string name, Transform parent, float width, float height)
        {
            // The object is created with a RectTransform from the start, so the cast holds. It
            // does not go through Make and is always active.
            RectTransform rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            rect.SetParent(parent, false);
            rect.sizeDelta = new Vector2(width, height);
            return rect;
        }

        /// <summary>Each serialized reference left empty gets a blank object named after it.</summary>
        private static void Placeholders(Component owner)
        {
            // Only public instance fields are visited. Fields of any type other than the four
            // below stay null.
            foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                // Fields already set are left alone, so explicit wiring always wins.
                if (field.GetValue(owner) != null) continue;
                if (type == typeof(GameObject)) field.SetValue(owner, Make(field.Name, owner.transform));
                if (type == typeof(Transform)) field.SetValue(owner, Node(field.Name, owner.transform));
                if (type == typeof(Text)) field.SetValue(owner, Add<Text>(field.Name, owner.transform));
                if (type == typeof(Image)) field.SetValue(owner, Add<Image>(field.Name, owner.transform));
            }
        }

        /// <summary>A bubble part with a hidden object for each tutorial state.</summary>
        private static T Part<T>(GameObject host) where T : TutorialBubblePartController, new()
        {
            T part = host.AddComponent<T>();
            // Enum.GetNames returns names in value order, so stateObjects[i] lines up with the
            // i-th state. Each child is named after its host and the state.
            part.stateObjects = Enum.GetNames(typeof(TutorialState)).Select(state => Make(host.name + " " + state, host.transform, false)).ToArray();
            return part;
        }
    }
}
