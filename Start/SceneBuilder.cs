// Builds in code what the game's scene and its three prefabs hold (engine scene files are not written): every object
// and field the scripts look up or are given, the scripts where the scene puts them, and the buttons and sliders
// wired to the methods the scene calls. Everything is built while loading, then activated as Unity opens a scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

namespace Start
{
    /// <summary>
    /// Build runs once for each session, after PlayerLoop.NewSession; objects are made by the
    /// helpers at the end, and fields are wired by direct assignment or onClick listeners.
    /// </summary>
    public static class SceneBuilder
    {
        // The body's blend shapes: a ".plus" and ".less" pair a measure, and the shoe-height shape "foot".
        static readonly string[] measures = { "height", "head", "weight", "bust", "shoulder", "waist", "calf", "hips", "arm" };

        public static void Build()
        {
            // Every object and field below is made and wired before EndLoad, so all references are
            // in place when the scene is activated.
            PlayerLoop.BeginLoad();

            // Host.Tap builds its PointerEventData from EventSystem.current, which this object
            // supplies.
            Make("EventSystem", null, typeof(EventSystem));

            var mainCamera = Make("Main Camera", null, typeof(Camera), typeof(Skybox), typeof(MainCameraControl), typeof(SkyRoatate));
            // The skybox material starts at a rotation of 0, which Host.Show prints as "sky=".
            var skyMaterial = new Material("Skybox");
            skyMaterial.SetFloat("_Rotation", 0);
            mainCamera.GetComponent<Skybox>().material = skyMaterial;
            mainCamera.GetComponent<MainCameraControl>().mainCamera = mainCamera.GetComponent<Camera>();
            mainCamera.GetComponent<SkyRoatate>().cameraMain = mainCamera.GetComponent<Camera>();

            // The AR behaviour starts disabled; Host's tilt command finds this object by the name
            // "ARCamera".
            var arCamera = Make("ARCamera", null, typeof(Camera), typeof(VuforiaBehaviour));
            arCamera.GetComponent<VuforiaBehaviour>().enabled = false;
            // As a child of the AR camera, DingWei sits 3 units ahead of it and 1 below in its
            // local space, so it follows the camera's tilt.
            var dingwei = Hidden(Make("DingWei", arCamera.transform));
            dingwei.transform.localPosition = new Vector3(0, -1, 3);

            // The avatar: humanbody (face material 0, body material 1) and the base parts under human.
            var rolewoman = Make("rolewoman", null);
            var human = Make("human", rolewoman.transform, typeof(RotateModel));
            // The human is turned half a turn about the vertical axis.
            human.transform.localEulerAngles = new Vector3(0, 180, 0);
            var humanbody = Part("humanbody", human.transform, measures.SelectMany(m => new[] { m + ".plus", m + ".less" }).Append("foot").ToArray());
            var bodyRenderer = humanbody.GetComponent<SkinnedMeshRenderer>();
            bodyRenderer.materials = new[] { new Material("face"), new Material("body") };
            var hair = Part("hair", human.transform);
            // Cloth carries only the weight and waist pairs, and bra only the bust pair, while
            // humanbody carries all of them.
            Part("cloth", human.transform, "weight.plus", "weight.less", "waist.plus", "waist.less");
            Part("shoes", human.transform);
            Part("bra", human.transform, "bust.plus", "bust.less");
            Part("XQ", human.transform);
            var other = Hidden(Make("other", null));

            // The main canvas.
            var canvas = Screenful(UI("Canvas", null, typeof(Canvas), typeof(CanvasGroup), typeof(CanvasScaler), typeof(CanvasAdapter), typeof(GraphicRaycaster)));
            // The main canvas has a GraphicRaycaster, so Host.Tap accepts clicks on its children;
            // Screenful sizes it from Screen as set before Build runs.
            var c = canvas.transform;
            var panelDressing = Screenful(UI("Panel_Dressing", c, typeof(Image)));
            var hairScrollView = Hidden(UI("HairScrollView", panelDressing.transform));
            var hairContent = UI("Content", hairScrollView.transform);
            var panelRight = UI("Panel_Right", c);
            var rightContent = UI("Content", panelRight.transform);
            var undress = Btn("Btn_Undress", panelRight.transform);
            // The Panel_Cloth component is given the button it sits on.
            undress.gameObject.AddComponent<Panel_Cloth>().button = undress;
            var btnMenu = Btn("Btn_Menu", c);
            var panelLeft = Hidden(UI("Panel_Left", c));
            // Btn returns a Button, so its GameObject is taken to hide it and to add SaveMyModel.
            var saveModel = Hidden(Btn("Btn_SaveModel", c).gameObject);
            saveModel.AddComponent<SaveMyModel>().buttonSave = saveModel.GetComponent<Button>();
            // Made with UI rather than Btn, so Btn_HairView has an Image and HairView but no
            // Button.
            var hairView = UI("Btn_HairView", c, typeof(Image), typeof(HairView));
            hairView.GetComponent<HairView>().savemodel = saveModel;
            var saveFace = Hidden(Btn("Btn_SaveFace", c).gameObject);
            saveFace.AddComponent<SaveMyFace>().buttonSave = saveFace.GetComponent<Button>();
            // Its listener is added further down, once GetUserFace exists.
            var back = Btn("Btn_Back", c);

            // The figure panel: ChangeModel's eight sliders, RecoverModel, User's reset and save.
            var panelFigure = Hidden(UI("Panel_Figure", c, typeof(ChangeModel), typeof(RecoverModel)));
            // f and model are the panel's transform and its ChangeModel, reused by the slider
            // calls below.
            var f = panelFigure.transform;
            var model = panelFigure.GetComponent<ChangeModel>();
            var recover = panelFigure.GetComponent<RecoverModel>();
            // Each call gives a range, a starting value, a label stored in ChangeModel's text
            // field and a ChangeModel method as listener; for example Height runs 150 to 182 and
            // starts at 170. ChangeModel and RecoverModel get the same slider, and so do User and
            // GetUserFace later.
            model.height = recover.height = MakeSlider("Slider_Height", f, 150, 182, 170, out model.heighttext, model.HeightSlider);
            model.weight = recover.weight = MakeSlider("Slider_Weight", f, 45, 90, 60, out model.weighttext, model.WeightSlider);
            model.cup = recover.cup = MakeSlider("Slider_Cup", f, 0, 100, 40, out model.cuptext, model.CupSlider);
            model.shoulder = recover.shoulder = MakeSlider("Slider_Shoulder", f, 31, 47, 34, out model.shouldertext, model.ShoulderSlider);
            model.waist = recover.waist = MakeSlider("Slider_Waist", f, 60, 88, 63, out model.waisttext, model.WaistSlider);
            model.legwidth = recover.legwidth = MakeSlider("Slider_LegWidth", f, 39, 63, 47, out model.legwidthtext, model.LegWidthSlider);
            model.bottock = recover.bottock = MakeSlider("Slider_Bottock", f, 90, 106, 93, out model.bottocktext, model.BottockSlider);
            model.legheight = recover.legheight = MakeSlider("Slider_LegHeight", f, 82, 98, 96, out model.legheighttext, model.LegHeightSlider);
            // Each add and minus pair is given one base name from measures, and the body mesh
            // carries that name with ".plus" and ".less"; the leg-height pair, for example, gets
            // "arm".
            model.addheight = model.minusheight = "height";
            model.addtou = model.minustou = "head";
            model.addweight = model.minusweight = "weight";
            model.addcup = model.minuscup = "bust";
            model.addshoulder = model.minusshoulder = "shoulder";
            model.addwaist = model.minuswaist = "waist";
            model.addlegwidth = model.minuslegwidth = "calf";
            model.addbottock = model.minusbottock = "hips";
            model.addlegheight = model.minuslegheight = "arm";
            // RecoverModel gets its own Btn_Recover, while Reset and Save are wired to User
            // further down.
            recover.button = Btn("Btn_Recover", f);
            var reset = Btn("Btn_Reset", f);
            var saveFigure = Btn("Btn_Save", f);

            var panelCollect = Hidden(UI("Panel_Collect", c));
            var collectContent = UI("Content", panelCollect.transform);

            // The scale controls: ScaleManager's counters and ChangeHeight's and ChangeWeight's sliders.
            var panelScale = UI("Panel_Scale", c, typeof(ScaleManager));
            var scale = panelScale.GetComponent<ScaleManager>();
            // ScaleManager works on rolewoman, the avatar's root, not on human.
            scale.mod = rolewoman;
            scale.add_Y = Btn("Btn_AddY", panelScale.transform);
            scale.add_XZ = Btn("Btn_AddXZ", panelScale.transform);
            scale.subtract_Y = Btn("Btn_SubtractY", panelScale.transform);
            scale.subtract_XZ = Btn("Btn_SubtractXZ", panelScale.transform);
            scale.height = UI("Text_Height", panelScale.transform, typeof(Text)).GetComponent<Text>();
            scale.weight = UI("Text_Weight", panelScale.transform, typeof(Text)).GetComponent<Text>();
            var changeHeight = panelScale.AddComponent<ChangeHeight>();
            // The listener ignores the slider value v and calls HeightSlider; this slider runs 145
            // to 175 and starts at 165.
            changeHeight.height = MakeSlider("Slider_ChangeHeight", panelScale.transform, 145, 175, 165, out changeHeight.text, v => changeHeight.HeightSlider());
            changeHeight.model = rolewoman;
            changeHeight.addtou = changeHeight.minustou = "head";
            var changeWeight = panelScale.AddComponent<ChangeWeight>();
            // In the same way, the weight listener ignores v; this slider runs 40 to 70 and starts
            // at 50.
            changeWeight.weight = MakeSlider("Slider_ChangeWeight", panelScale.transform, 40, 70, 50, out changeWeight.text, v => changeWeight.WeightSlider());
            changeWeight.model = rolewoman;

            // The photo panels of WebCam.
            var panelTakePhoto = Hidden(UI("Panel_TakePhoto", c));
            // The photo panels start hidden, except Panel_Photo, which is active inside its hidden
            // parent.
            var panelMeiYan = Hidden(UI("Panel_MeiYan", c));
            var preview = Hidden(UI("Img_Preview", panelMeiYan.transform, typeof(Image)));
            var panelPhoto = UI("Panel_Photo", panelMeiYan.transform);
            var panelMeiZhuang = Hidden(UI("Panel_MeiZhuang", panelMeiYan.transform));
            var loadingMeiYan = Hidden(UI("Panel_ShowLoadingMeiYan", panelMeiYan.transform));

            // Loading panels with their spinners, and the message panels.
            var panelLoading = Hidden(UI("Panel_Loading", c, typeof(Panel_Loading)));
            // Each loading panel is given its spinner image as a child; Panel_Loading gets the
            // GameObject and the other two get the Image component.
            panelLoading.GetComponent<Panel_Loading>().image_Loading = UI("Image_Loading", panelLoading.transform, typeof(Image));
            var loadingMessage = Hidden(UI("Panel_ShowLoadingMessage", c, typeof(Panel_ShowLoadingMessage)));
            loadingMessage.GetComponent<Panel_ShowLoadingMessage>().imageBg = UI("Image_Bg", loadingMessage.transform, typeof(Image)).GetComponent<Image>();
            var loadingFace = Hidden(UI("Panel_ShowLoadingFaceAndroid", c, typeof(Panel_ShowLoadingFaceAndroid)));
            loadingFace.GetComponent<Panel_ShowLoadingFaceAndroid>().imageBg = UI("Image_Bg", loadingFace.transform, typeof(Image)).GetComponent<Image>();
            // Message panels are hidden, each with its own Canvas and a Text child; that Canvas
            // has no GraphicRaycaster, so Host.Tap reports no clicks for their children.
            var showMessage = MessagePanel("Panel_ShowMessage", c);
            var showTakePhotoMessage = MessagePanel("Panel_ShowTakePhotoMessage", c);

            // The canvas of an accessory ("goods").
            var canvasOther = Hidden(Screenful(UI("Canvas_Other", null, typeof(Canvas), typeof(CanvasGroup), typeof(GraphicRaycaster))));
            // Besides being inactive, the accessory canvas starts behind the main one and fully
            // transparent.
            canvasOther.GetComponent<Canvas>().sortingOrder = -1;
            canvasOther.GetComponent<CanvasGroup>().alpha = 0;
            Screenful(UI("Image_BackGround", canvasOther.transform, typeof(Image)));
            var panelOther = UI("Panel_Other", canvasOther.transform, typeof(Panel_Other)).GetComponent<Panel_Other>();
            panelOther.btn_AR = Btn("Btn_AR", panelOther.transform);
            panelOther.c_name = UI("Text_Name", panelOther.transform, typeof(Text)).GetComponent<Text>();
            // A second Btn_Back; Host.Find tells the two apart by path, "Canvas/Btn_Back" and
            // "Canvas_Other/Btn_Back", and Panel_ShowMessage is likewise found under both
            // canvases.
            var backGoods = Btn("Btn_Back", canvasOther.transform);
            // The panel's own Image becomes rootImage, and its Image_Bg child becomes imageBg.
            var loadingOther = Hidden(UI("Panel_ShowLoadingMessageOther", canvasOther.transform, typeof(Image), typeof(Panel_ShowLoadingMessageOther)));
            var spinnerOther = loadingOther.GetComponent<Panel_ShowLoadingMessageOther>();
            spinnerOther.imageBg = UI("Image_Bg", loadingOther.transform, typeof(Image)).GetComponent<Image>();
            spinnerOther.rootImage = loadingOther.GetComponent<Image>();
            spinnerOther.mainCamera = mainCamera.GetComponent<Camera>();
            var otherMessage = MessagePanel("Panel_ShowMessage", canvasOther.transform);

            // The AR canvas.
            var arCanvas = Hidden(UI("Canvas_AR", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(UIDrag)));
            // The AR canvas starts hidden and carries UIDrag, whose back and DingWei buttons sit
            // under Panel_AR.
            var panelAR = UI("Panel_AR", arCanvas.transform);
            var backAR = Btn("Back_Btn", panelAR.transform);
            var dingweiBtn = Btn("DingWei_Btn", panelAR.transform);
            var drag = arCanvas.GetComponent<UIDrag>();
            drag.role = human;
            drag.parent_Other = other;
            // The chained assignments give UIDrag and Panel_Other the very same camera, canvases,
            // DingWei and AR objects.
            drag.camera_Main = panelOther.camera_Main = mainCamera;
            drag.canvas = panelOther.canvas = canvas;
            drag.canvas_Other = panelOther.canvas_Other = canvasOther;
            drag.DingWei = panelOther.dingwei = dingwei;
            drag.arCamera = panelOther.arCamera = arCamera;
            drag.arCanvas = panelOther.arCanvas = arCanvas;
            drag.scaleDingwei = Vector3.one;
            backAR.onClick.AddListener(drag.BackModel);
            dingweiBtn.onClick.AddListener(drag.ShowModel);

            // The singletons, on objects that stay active and that no copy of the avatar carries.
            var getUserFace = Make("GetUserFace", null, typeof(GetUserFace)).GetComponent<GetUserFace>();
            // GetUserFace, User, ChangeFace, WebCam and Manager are roots of their own, outside
            // rolewoman.
            getUserFace.rolewoman = rolewoman;
            getUserFace.humanbody = humanbody;
            getUserFace.other = other;
            getUserFace.saveUserFace = saveFace;
            getUserFace.right_Parent = rightContent.transform;
            getUserFace.canvasGroup_canvas = canvas.GetComponent<CanvasGroup>();
            getUserFace.canvasGroup_canvasOther = canvasOther.GetComponent<CanvasGroup>();
            getUserFace.panel_Other = panelOther;
            // Each lambda passes its own button to GetUserFace.
            back.onClick.AddListener(() => getUserFace.ReturnFromClothsToH5(back));
            backGoods.onClick.AddListener(() => getUserFace.ReturnFromGoodsToH5(backGoods));

            var user = Make("User", null, typeof(User)).GetComponent<User>();
            user.canvas = canvas.GetComponent<Canvas>();
            user.human = human;
            user.other = other;
            user.transform_Hair = hair.transform;
            user.panel_ShowLoadingFace = panelLoading;
            // The reset button calls User.OnPointerClick through its onClick, not through a
            // pointer event.
            reset.onClick.AddListener(user.OnPointerClick);
            saveFigure.onClick.AddListener(user.SaveModleInformation);
            // GetUserFace, User, ChangeModel and RecoverModel all hold the same eight slider
            // instances.
            getUserFace.height = user.height = model.height;
            getUserFace.weight = user.weight = model.weight;
            getUserFace.cup = user.cup = model.cup;
            getUserFace.shoulder = user.shoulder = model.shoulder;
            getUserFace.waist = user.waist = model.waist;
            getUserFace.legwidth = user.legwidth = model.legwidth;
            getUserFace.bottock = user.bottock = model.bottock;
            getUserFace.legheight = user.legheight = model.legheight;

            var changeFace = Make("ChangeFace", null, typeof(ChangeFace)).GetComponent<ChangeFace>();
            changeFace.rolewoman = rolewoman;
            changeFace.humanbody = humanbody;
            changeFace.saveMyFace = saveFace;

            // WebCam's buttons go under Panel_Photo and Panel_MeiZhuang. Slider_KouHong is made
            // with UI, not MakeSlider, so it gets no range, label or listener here.
            var webCam = Make("WebCam", null, typeof(WebCam)).GetComponent<WebCam>();
            webCam.btn_ChongPai = Btn("Btn_ChongPai", panelPhoto.transform);
            webCam.btn_MeiYan = Btn("Btn_MeiYan", panelPhoto.transform);
            webCam.btn_QueDing = Btn("Btn_QueDing", panelPhoto.transform);
            webCam.btn_QvXiao = Btn("Btn_QvXiao", panelMeiZhuang.transform);
            webCam.btn_QueDing1 = Btn("Btn_QueDing1", panelMeiZhuang.transform);
            webCam.slider_KouHong = UI("Slider_KouHong", panelMeiZhuang.transform, typeof(Slider)).GetComponent<Slider>();
            webCam.img_Preview = preview.GetComponent<Image>();
            webCam.canvas = canvas.GetComponent<Canvas>();
            webCam.canvasScaler = canvas.GetComponent<CanvasScaler>();
            webCam.panel_MeiYan = panelMeiYan;
            webCam.panel_TakePhoto = panelTakePhoto;
            webCam.panel_meiyan = panelMeiZhuang;
            webCam.panel_Photo = panelPhoto;
            webCam.panel_ShowLoadingMeiYan = loadingMeiYan;

            // One object carries all four manager components, each wired below.
            var manager = Make("Manager", null, typeof(Panel_Left), typeof(ShowEveryMessage), typeof(Manager_Panel), typeof(CharacterCustomization));
            var left = manager.GetComponent<Panel_Left>();
            left.btn_Menu = btnMenu;
            left.panel_Left = panelLeft;
            left.btn_Hair = Btn("Btn_Hair", panelLeft.transform);
            left.btn_Figure = Btn("Btn_Figure", panelLeft.transform);
            left.btn_Collect = Btn("Btn_Collect", panelLeft.transform);
            left.btn_Camera = Btn("Btn_Camera", panelLeft.transform);
            left.btn_Gallery = Btn("Btn_Gallery", panelLeft.transform);
            left.btn_AR = Btn("Btn_AR", panelLeft.transform);
            left.btn_Audio = Btn("Btn_Audio", panelLeft.transform);
            // Two 4×4 sprites named "play" and "jingyin"; the audio button starts with "play",
            // which Host.Show prints as "sprite=play".
            left.imagePlay = Sprite.Create(new Texture2D(4, 4) { name = "play" }, new Rect(0, 0, 4, 4), Vector2.zero);
            left.imageJingyin = Sprite.Create(new Texture2D(4, 4) { name = "jingyin" }, new Rect(0, 0, 4, 4), Vector2.zero);
            left.btn_Audio.GetComponent<Image>().sprite = left.imagePlay;
            left.panel_Figure = panelFigure;
            left.panel_SaveModel = saveModel;
            left.panel_Hair = hairScrollView;
            left.hairContent = hairContent;
            left.panel_Collect = panelCollect;
            left.collectionContent = collectContent;
            left.camera_Main = mainCamera;
            left.canvas = canvas;
            left.canvas_Other = canvasOther;
            left.dingwei = dingwei;
            left.arCanvas = arCanvas;
            left.arCamera = arCamera;
            var messages = manager.GetComponent<ShowEveryMessage>();
            messages.messageLoadPanel = loadingMessage;
            messages.messageLoadPanel_Other = loadingOther;
            messages.loadFacePanel_Android = loadingFace;
            messages.panelOther_showMessage = otherMessage;
            manager.GetComponent<Manager_Panel>().Panel_ShowMessage = showMessage;
            manager.GetComponent<Manager_Panel>().Panel_ShowTakePhotoMessage = showTakePhotoMessage;
            // CharacterCustomization works on the same renderer, with its 19 blend shapes, as
            // GetUserFace and ChangeFace.
            manager.GetComponent<CharacterCustomization>().skm = bodyRenderer;

            // The prefabs that the scripts load from Resources.
            var cloth = Prefab("Prefabs/Cloth/Cloth", typeof(RawImage), typeof(Commodity_Cloth));
            // Each prefab's script is given the Button on the prefab itself.
            cloth.GetComponent<Commodity_Cloth>().btn_Dress = cloth.GetComponent<Button>();
            var collect = Prefab("Prefabs/Collect/Collect", typeof(Image), typeof(Commodity_Cloth));
            collect.GetComponent<Commodity_Cloth>().btn_Dress = collect.GetComponent<Button>();
            var hairItem = Prefab("Prefabs/Hair/hair", typeof(Image), typeof(Hair));
            hairItem.GetComponent<Hair>().btn_Hair = hairItem.GetComponent<Button>();

            PlayerLoop.EndLoad();
        }

        /// <summary>
        /// A null parent leaves the object at the root. With worldPositionStays false, the local
        /// position, rotation and scale are kept as made, not adjusted to keep the world pose.
        /// </summary>
        static GameObject Make(string name, Transform parent, params Type[] types)
        {
            var go = new GameObject(name, types);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// RectTransform is put first; UI("X", p, typeof(Image)) calls Make("X", p, RectTransform,
        /// Image).
        /// </summary>
        static GameObject UI(string name, Transform parent, params Type[] types) => Make(name, parent, types.Prepend(typeof(RectTransform)).ToArray());

        static Button Btn(string name, Transform parent) => UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();

        /// <summary>
        /// The object is named after the last path segment, so "Prefabs/Hair/hair" gives "hair",
        /// and it is registered in Resources under the full path.
        /// </summary>
        static GameObject Prefab(string path, Type picture, Type script)
        {
            var prefab = UI(path.Substring(path.LastIndexOf('/') + 1), null, picture, typeof(Button), script);
            Resources.AddPrefab(path, prefab);
            return prefab;
        }

        /// <summary>
        /// Returns the same object, so the call can wrap a Make or UI call inline.
        /// </summary>
        static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// The cast needs a RectTransform, so this is only for objects made with UI; with a
        /// 1080×1920 screen, sizeDelta becomes (1080, 1920).
        /// </summary>
        static GameObject Screenful(GameObject go)
        {
            ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            return go;
        }

        /// <summary>
        /// Each name becomes one blend-shape frame at weight 100, with no vertex deltas, and the
        /// part gets one material named after itself.
        /// </summary>
        static GameObject Part(string name, Transform parent, params string[] shapes)
        {
            var part = Make(name, parent, typeof(SkinnedMeshRenderer));
            var mesh = new Mesh { name = name };
            foreach (var shape in shapes) mesh.AddBlendShapeFrame(shape, 100, null, null, null);
            part.GetComponent<SkinnedMeshRenderer>().sharedMesh = mesh;
            part.GetComponent<SkinnedMeshRenderer>().materials = new[] { new Material(name) };
            return part;
        }

        static GameObject MessagePanel(string name, Transform parent)
        {
            var panel = Hidden(UI(name, parent, typeof(Canvas)));
            UI("Text", panel.transform, typeof(Text));
            return panel;
        }

        /// <summary>
        /// The starting value is set before the listener is added, so it does not call onChanged;
        /// wholeNumbers keeps every value an integer.
        /// </summary>
        static Slider MakeSlider(string name, Transform parent, float min, float max, float value, out Text label, UnityEngine.Events.UnityAction<float> onChanged)
        {
            var slider = UI(name, parent, typeof(Slider)).GetComponent<Slider>();
            slider.wholeNumbers = true;
            slider.maxValue = max;
            slider.minValue = min;
            slider.value = value;
            // The label is a child named "Text", handed back through the out parameter.
            label = UI("Text", slider.transform, typeof(Text)).GetComponent<Text>();
            slider.onValueChanged.AddListener(onChanged);
            return slider;
        }
    }
}
