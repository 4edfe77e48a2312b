// Stand-ins for the outside assets the scripts call, each a plain placeholder that lets the
// project's code run: RCCCarCamera (the car camera), KGFMapSystem (the minimap), tk2dTextMesh (the
// 2D Toolkit text), TsAdsManager (the ad services: no ad is shown) and BikeControl (the bike's
// physics), and the namespaces that the scripts' usings name.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public float distance;
	public float height;
}

public class KGFMapSystem : MonoBehaviour
{
	public GameObject target;
	public void SetTarget(GameObject target) { this.target = target; }
}

public class tk2dTextMesh : MonoBehaviour { public string text; }

public class BikeControl : MonoBehaviour { public float speed; }

/// <summary>Each call logs its name and shows no ad.</summary>
public static class TsAdsManager
{
	public static void ShowAdmobInterstitial() { Debug.Log("TsAdsManager.ShowAdmobInterstitial"); }
	public static void HideAdmob() { Debug.Log("TsAdsManager.HideAdmob"); }
	public static void VisibleAdmob() { Debug.Log("TsAdsManager.VisibleAdmob"); }
	public static void ShowUnityAd() { Debug.Log("TsAdsManager.ShowUnityAd"); }
	public static void ShowChartboost() { Debug.Log("TsAdsManager.ShowChartboost"); }
}

namespace DarkArtsStudios.ScreenshotCreator.Example { }
namespace UnityStandardAssets.CrossPlatformInput { }
