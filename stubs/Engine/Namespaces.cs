// Stand-ins for the Unity namespaces the scripts import without using (SceneManagement,
// SocialPlatforms, UI.Extensions), and UnityEngine.UI.Button, named only as a field type.
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }

namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }

namespace UnityEngine.UI { public class Button : MonoBehaviour { } }

namespace UnityEngine.UI.Extensions { internal static class NamespaceMarker { } }
