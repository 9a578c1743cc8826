// Stands in for DOTween (DG.Tweening) and SimpleJSON: the game only imports these namespaces and
// uses nothing from them, so each holds one internal placeholder type to exist.
namespace DG.Tweening { internal static class NamespacePlaceholder { } }
namespace SimpleJSON { internal static class NamespacePlaceholder { } }
