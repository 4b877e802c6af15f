// Namespaces that files of this program import and that hold no type used here.
namespace WelveDex.EntityDataSources { }
namespace WelveDex.Serialize { }
namespace WelveDex.UserData { }
namespace WelveDex.cUtils { }
