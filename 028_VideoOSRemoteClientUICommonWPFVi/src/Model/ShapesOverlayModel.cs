/*
 * Keeps the shape overlays that callers add, each under a new Guid. Every item is stored in the
 * dictionary and also in one of two observable collections, chosen by its FollowDigitalZoom
 * setting: fixed overlays or overlays that follow digital zoom. Add, update and remove keep the
 * dictionary and the two collections in step, and an update moves an item between the collections
 * when that setting flips. ShapesOverlayItemModel raises change events when its shapes or
 * parameters are replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Shapes;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  internal class ShapesOverlayModel
  {
    private MainModel _mainModel;
    /// <summary>
    /// The dictionary gives lookup by id, and the two collections hold the same item objects.
    /// </summary>
    private Dictionary<Guid, ShapesOverlayItemModel> _allShapesOverlays = new Dictionary<Guid, ShapesOverlayItemModel>();

    public ShapesOverlayModel()
    {
      ShapesOverlaysFixed = new ObservableCollection<ShapesOverlayItemModel>();
      ShapesOverlaysFollowDigitalZoom = new ObservableCollection<ShapesOverlayItemModel>();
    }

    public ObservableCollection<ShapesOverlayItemModel> ShapesOverlaysFixed { get; set; }
    public ObservableCollection<ShapesOverlayItemModel> ShapesOverlaysFollowDigitalZoom { get; set; }

    internal void Init(MainModel mainModel)
    {
      _mainModel = mainModel;
    }

    /// <summary>
    /// Adds shapes overlay
    /// </summary>
    /// <param name="overlayShapes">Shapes to add, must be initialized in the thread where video feed gets rendered (usually main thread)</param>
    internal Guid AddShapesOverlay(List<Shape> overlayShapes, ShapesOverlayRenderParameters renderParameters)
    {
      // A new Guid for every call means Dictionary.Add cannot meet a duplicate key.
      Guid id = Guid.NewGuid();

      var item = new ShapesOverlayItemModel { OverlayShapes = overlayShapes, RenderParameters = renderParameters };
      _allShapesOverlays.Add(id, item);

      // renderParameters is read here, so it must be non-null when an overlay is added, unlike in
      // UpdateShapesOverlay.
      if (renderParameters.FollowDigitalZoom)
        ShapesOverlaysFollowDigitalZoom.Add(item);
      else
        ShapesOverlaysFixed.Add(item);

      return id;
    }

    internal bool UpdateShapesOverlay(Guid id, List<Shape> overlayShapes, ShapesOverlayRenderParameters renderParameters)
    {
      // An unknown id changes nothing and returns false; a null overlayShapes or renderParameters
      // keeps the current value.
      if (!_allShapesOverlays.TryGetValue(id, out var item))
        return false;

      if (overlayShapes != null)
        item.OverlayShapes = overlayShapes;

      if (renderParameters != null)
      {
        // The new flag is compared with the item's stored parameters before they are replaced,
        // because that old value tells which collection the item is in now.
        if (renderParameters.FollowDigitalZoom != item.RenderParameters.FollowDigitalZoom)
        {
          if (renderParameters.FollowDigitalZoom)
          {
            ShapesOverlaysFixed.Remove(item);
            ShapesOverlaysFollowDigitalZoom.Add(item);
          }
          else
          {
            ShapesOverlaysFollowDigitalZoom.Remove(item);
            ShapesOverlaysFixed.Add(item);
          }
        }

        // The assignment comes after the move, so RenderParametersChanged fires when the item is
        // already in its new collection.
        item.RenderParameters = renderParameters;
      }

      return true;
    }

    internal void RemoveShapesOverlay(Guid id)
    {
      if (!_allShapesOverlays.ContainsKey(id))
        return;

      var item = _allShapesOverlays[id];

      // The item is in only one collection; Remove on the other one finds nothing, so both are
      // called rather than checking which one holds it.
      ShapesOverlaysFixed.Remove(item);
      ShapesOverlaysFollowDigitalZoom.Remove(item);

      _allShapesOverlays.Remove(id);
    }

    internal void RemoveAllShapesOverlays()
    {
      ShapesOverlaysFixed.Clear();
      ShapesOverlaysFollowDigitalZoom.Clear();
      // Once cleared, earlier ids are unknown: UpdateShapesOverlay returns false and
      // RemoveShapesOverlay does nothing for them.
      _allShapesOverlays.Clear();
    }
  }

  public class ShapesOverlayItemModel
  {
    private List<Shape> _overlayShapes;
    internal List<Shape> OverlayShapes
    {
      get { return _overlayShapes; }
      set
      {
        // List<Shape> compares by reference, so passing the same list instance after editing it
        // raises no OverlayShapesChanged.
        if (_overlayShapes != value)
        {
          _overlayShapes = value;
          OverlayShapesChanged(this, EventArgs.Empty);
        }
      }
    }

    internal event EventHandler OverlayShapesChanged = (e, o) => { };

    private ShapesOverlayRenderParameters _renderParameters;
    internal ShapesOverlayRenderParameters RenderParameters
    {
      get { return _renderParameters; }
      set
      {
        if (_renderParameters != value)
        {
          _renderParameters = value;
          RenderParametersChanged(this, EventArgs.Empty);
        }
      }
    }

    internal event EventHandler RenderParametersChanged = (e, o) => { };

  }
}
