// Stand-in declarations of the namespaces that the files import without naming anything in them: third-party
// (DOTween, DragonBones, ProjectSea) and the company's libraries (igaming, iGamingDll, iGaming, imSlotInfo,
// TopGame.Util, We5CsvReader, MyCilentLibrary).
namespace DG.Tweening { }
namespace DragonBones { }
namespace ProjectSea { }
namespace igaming { }
namespace iGamingDll { }
namespace iGaming { }
namespace imSlotInfo { }
namespace TopGame.Util { }
namespace We5CsvReader { }
namespace MyCilentLibrary { }
