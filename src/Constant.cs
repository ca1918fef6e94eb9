/*
 * Holds app-wide settings: a 1136×640 design resolution, request method names and an endpoint,
 * resource folder prefixes, and a helper that compares the screen aspect with the design aspect.
 * The static fields can be changed and read by anything.
 */
using UnityEngine;

public class Constant
{
    /// <summary>
    /// Design resolution that getWHScale compares the real screen against.
    /// </summary>
    public static float mWIDTH = 1136;
    public static float mHEIGHT = 640;

    public static string mSourceFilePath = string.Empty;

    public const bool mCHOOSE_LANGUAGE = true;

    public static string mMethod = "dalrozo.message.app.leave.word.send";
    public static string mHttpMethod = "GET";
    public static string mHttpUrl = "http://www.exhibit-portal.example/cxf/dalrozo/router/rest";

    /// <summary>
    /// Folder prefixes end in a slash so an asset name can be appended directly.
    /// </summary>
    public const string mJSON_RESOURCE = "Json/";
    public const string mIMAGE_RESOURCE = "Image/";

    public const string mFONT_RESOURCE = "Font/";

    public const string mPREFABS_RESOURCE = "ModelPrefabs/";
    public const string mPARTICLE_RESOURCE = "Particle/";

    public const string mUI_PREFABS = "UIPrefabs/";

    public const string mMATERIALS = "Materials/";

    public const string mAPP_ID = "YOUR_APP_ID";

    public static string mProductSN = string.Empty;
    public static string mGetModelListMethod = "dalrozo.product.search.mobile.list";
    public static string mGetModelDetailMethod = "dalrozo.product.search.mobile.detail.get";

    public const float mPAGEMOVETIME = 0.2f;

    public static bool mIF_AUTOPLAY;

    public static float getWHScale()
    {

        // Dividing the int screen size by a float field gives a float. The ratio equals screen
        // aspect over 1136/640: 1920×1080 gives 1.690/1.6875 ≈ 1.0016, and 2048×1536 gives
        // 1.803/2.4 ≈ 0.751.
        float widthScale = Screen.width / mWIDTH;
        float heightScale = Screen.height / mHEIGHT;

        return widthScale / heightScale;
    }
}
