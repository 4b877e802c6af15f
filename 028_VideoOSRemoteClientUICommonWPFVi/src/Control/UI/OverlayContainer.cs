using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Control.UI
{
  /// <summary>What an overlay does when the player is resized: its items keep their size and move, or scale.</summary>
  public enum ParentSizeChangedAction
  {
    Move,
    Scale
  }

  /// <summary>
  /// A layer over the video that shows the elements of the overlay items of one model list, and follows the
  /// list's changes.
  /// </summary>
  public abstract class OverlayContainer<T> : Grid
  {
    private ObservableCollection<T> _items;

    public ParentSizeChangedAction ParentSizeChangedAction { get; set; }

    protected ObservableCollection<T> Items
    {
      get { return _items; }
      set
      {
        if (_items != null)
          _items.CollectionChanged -= Items_CollectionChanged;
        _items = value;
        if (_items != null)
          _items.CollectionChanged += Items_CollectionChanged;
        Rebuild();
      }
    }

    protected abstract IEnumerable<UIElement> ElementsOf(T item);

    private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

    private void Rebuild()
    {
      Children.Clear();
      if (_items == null)
        return;
      foreach (var item in _items)
        foreach (var element in ElementsOf(item))
          Children.Add(element);
    }
  }
}
