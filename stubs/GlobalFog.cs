// Stand-in for the standard-assets GlobalFog image effect, which the camera script finds by name and
// switches off at low quality levels. It draws nothing.
public class GlobalFog : UnityEngine.MonoBehaviour {}
