using UnityEngine;


public class AmbientManager : MonoSingleton<AmbientManager> {

	private UnityEngine.Rendering.AmbientMode mode;
	private Color groundColor;
	private Color equatorColor;
	private Color skyColor;
	private Color lightColor;
	private float intensity;
	private Material skybox;
	
	public static void SaveCurrent(){
		Instance.mode = RenderSettings.ambientMode;
		Instance.groundColor = RenderSettings.ambientGroundColor;
		Instance.equatorColor = RenderSettings.ambientEquatorColor;
		Instance.skyColor = RenderSettings.ambientSkyColor;
		Instance.lightColor = RenderSettings.ambientLight;
		Instance.intensity = RenderSettings.ambientIntensity;
		Instance.skybox = RenderSettings.skybox;
	}

	public static void PrepareForScreenshot(){
		RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
		RenderSettings.ambientLight = new Color(.42f,.42f,.42f,1f);
		RenderSettings.ambientIntensity = 1.2f;
	}

	public static void RestorePrevious(){
		RenderSettings.ambientMode = Instance.mode;
		RenderSettings.ambientGroundColor = Instance.groundColor;
		RenderSettings.ambientEquatorColor = Instance.equatorColor;
		RenderSettings.ambientSkyColor = Instance.skyColor;
		RenderSettings.ambientLight = Instance.lightColor;
		RenderSettings.ambientIntensity = Instance.intensity;
		RenderSettings.skybox = Instance.skybox;
	}

}
