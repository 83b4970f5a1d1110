//只在 using 里出现的命名空间 (里面没有用到的类型)
namespace DataCenter {}
namespace common {}
namespace AppServices {}
namespace ASGameCore {}
namespace ASGameCore.Language {}
namespace ASGameCore.Sound {}
namespace AppDataController {}
namespace AppUtil {}
namespace AssemblyCSharp {}
namespace Defines {}
namespace NewSceneStory {}
namespace URLSchemeUtil {}
