// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// The memory manager keeps a stack of transactions; each transaction disposes the wrappers added to it
// when it is stopped, as the engine's wrappers expect.
using System;
using System.Collections.Generic;

namespace Teigha.Core {
  public partial class MemoryManager {
    private static readonly MemoryManager instance = new MemoryManager();
    private readonly Stack<MemoryTransaction> transactions = new Stack<MemoryTransaction>();

    public static MemoryManager GetMemoryManager() { return instance; }

    public MemoryTransaction GetCurrentTransaction() { return transactions.Count == 0 ? null : transactions.Peek(); }

    public MemoryTransaction StartTransaction() {
      var t = new MemoryTransaction();
      transactions.Push(t);
      return t;
    }

    public void StopTransaction(MemoryTransaction transaction) {
      if (transactions.Count == 0 || transactions.Peek() != transaction) throw new InvalidOperationException("The transaction is not the current one.");
      transactions.Pop();
      transaction.Dispose();
    }
  }

  public partial class MemoryTransaction : IDisposable {
    private readonly List<IDisposable> objects = new List<IDisposable>();

    public void AddObject(IDisposable obj) { objects.Add(obj); }

    public void Dispose() {
      for (int i = objects.Count - 1; i >= 0; i--) objects[i].Dispose();
      objects.Clear();
    }
  }
}
