/*
 * Reads the options into global settings, then builds the scene with every root object created
 * inactive. The roots are the controller object with its music, share and resource components, the
 * UI root with an orthographic camera, a MainUI child and a hidden product-detail panel, and the
 * main camera, which is wired to both cameras and that panel. The roots are switched on only after
 * all references are filled, so each Awake sees a finished scene. Main then hands control to the
 * console loop, which reads commands from standard input until input ends or something quits.
 */
using UnityEngine;

/// <summary>
/// The start: builds what the Unity scene held, then hands over to the player and its console
/// device. Options: --url ADDRESS sets Constant.mHttpUrl, --android makes the platform Android.
/// </summary>
public class Program
{
	public static void Main(string[] args)
	{
		buildScene(args);
		Player.run(System.Console.In);
	}

	/// <summary>
	/// Objects are made inactive, their serialized fields set, then activated, as a scene load
	/// does: every Awake runs before any Start.
	/// </summary>
	public static void buildScene(string[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			// --url consumes the next argument, so that argument is never read as an option; a
			// --url with nothing after it, and any unknown argument, are ignored without a
			// message.
			if (args[i] == "--url" && i + 1 < args.Length)
			{
				Constant.mHttpUrl = args[++i];
			}
			else if (args[i] == "--android")
			{
				Application.platform = RuntimePlatform.Android;
			}
		}

		GameObject scene3D = inactive("3DScene");
		GameObject ar = inactive("AR");

		GameObject controllerObj = inactive("Controller");
		Controller controller = controllerObj.AddComponent<Controller>();
		controller.m3DScene = scene3D;
		controller.mAR = ar;
		FTMusicManger music = controllerObj.AddComponent<FTMusicManger>();
		music.mBgMusic = new AudioClip[] { clip("bgMusic0") };
		music.mLoginMusic = new AudioClip[] { clip("loginMusic0") };
		music.mSceneMusic = new AudioClip[] { clip("sceneMusic0") };
		controllerObj.AddComponent<ShareController>();
		controllerObj.AddComponent<LoadRes>();

		GameObject uiRoot = inactive("UI Root");
		GameObject uiCameraObj = NGUITools.AddChild(uiRoot);
		uiCameraObj.name = "Camera";
		Camera uiCamera = uiCameraObj.AddComponent<Camera>();
		uiCamera.orthographic = true;
		// Screen.height is an int, so this is integer division: a 768-pixel screen gives size 384.
		// An orthographic size of half the screen height makes one world unit one pixel.
		uiCamera.orthographicSize = Screen.height / 2;
		uiCamera.clearFlags = CameraClearFlags.Depth;
		uiCameraObj.AddComponent<UICamera>();
		MainUI mainUI = NGUITools.AddChild<MainUI>(uiRoot);
		mainUI.mUICamera = uiCamera;

		GameObject productDetail = NGUITools.AddChild(uiRoot);
		productDetail.name = "productDetail";
		productDetail.AddComponent<BoxCollider>().size = Vector3.zero;
		productDetail.AddComponent<FeatureUI>();
		NGUITools.AddWidget<UILabel>(productDetail).name = "info";
		NGUITools.AddWidget<UISprite>(productDetail).name = "featuresp";
		// The panel starts at zero scale, so it shows nothing until it is given a scale.
		productDetail.transform.localScale = Vector3.zero;

		GameObject mainCameraObj = inactive("Main Camera");
		mainCameraObj.tag = "MainCamera";
		mainCameraObj.transform.position = new Vector3(0, 1, -5);
		Camera mainCamera = mainCameraObj.AddComponent<Camera>();
		mainCameraObj.AddComponent<TouchFollowRotation>();
		ProductFeature feature = mainCameraObj.AddComponent<ProductFeature>();
		feature._3Dcamera = mainCamera;
		feature._2Dcamera = uiCamera;
		feature.productDetail = productDetail;
		feature.lineTex = new Texture2D(1, 1);

		// Activation order is Awake order: first the controller, then the UI root and its
		// children, then the main camera. No Start runs here; all Starts wait for the first frame
		// that Player.run drives.
		controllerObj.SetActive(true);
		uiRoot.SetActive(true);
		mainCameraObj.SetActive(true);
	}

	static GameObject inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static AudioClip clip(string name)
	{
		AudioClip audioClip = new AudioClip();
		audioClip.name = name;
		return audioClip;
	}
}
