// Stand-in declarations of the third-party namespaces that the files import without naming anything in them
// (DOTween, DragonBones, ProjectSea).
namespace DG.Tweening { }
namespace DragonBones { }
namespace ProjectSea { }
