/*
 * Tracks the rendering method chosen for the video and derives the method actually used from it.
 * Changing RenderingMethod or any of the overlay flags calls UpdateActualRenderingMethod. An
 * explicit choice passes through unchanged. Auto becomes Composite while any overlay flag is set
 * and Direct otherwise. ActualRenderingMethodChanged is raised only when the derived value really
 * changes.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  internal class RenderingMethodModel
  {
    /// <summary>
    /// This constant equals the initial value of both backing fields.
    /// </summary>
    internal const RenderingMethod DefaultRenderingMethod = RenderingMethod.Composite;

    RenderingMethod __renderingMethod = RenderingMethod.Composite;
    internal RenderingMethod RenderingMethod
    {
      get { return __renderingMethod; }
      set
      {
        // The guard means that setting the same value again does no recalculation.
        if (__renderingMethod != value)
        {
          __renderingMethod = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    /// <summary>
    /// ActualRenderingMethod stores the actual rendering method used. It is always the same as the RenderingMethod in case the
    /// value is not set to RenderingMethod.Auto. When RenderingMethod is set to RenderingMethod.Auto, we tend to use more efficient
    /// rendering method (RenderingMethod.Direct) when there are no controls placed over video and we choose RenderingMethod.Composite
    /// otherwise.
    /// </summary>
    RenderingMethod __actualRenderingMethod = RenderingMethod.Composite;
    internal RenderingMethod ActualRenderingMethod
    {
      get { return __actualRenderingMethod; }
      // The setter is private, so ActualRenderingMethod changes only through
      // UpdateActualRenderingMethod, and the change event fires only on a real difference.
      private set
      {
        if (__actualRenderingMethod != value)
        {
          __actualRenderingMethod = value;
          ActualRenderingMethodChanged(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// This flag and the ones after it affect the result only while RenderingMethod is Auto; each
    /// real change recalculates at once.
    /// </summary>
    bool __ptzOverlayControlsShown;
    internal bool PtzOverlayControlsShown
    {
      get { return __ptzOverlayControlsShown; }
      set
      {
        if (__ptzOverlayControlsShown != value)
        {
          __ptzOverlayControlsShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    bool __digitalZoomControlShown;
    internal bool DigitalZoomControlShown
    {
      get { return __digitalZoomControlShown; }
      set
      {
        if (__digitalZoomControlShown != value)
        {
          __digitalZoomControlShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    bool __controlsOverlaidByHostShown;
    internal bool ControlsOverlaidByHostShown
    {
      get { return __controlsOverlaidByHostShown; }
      set
      {
        if (__controlsOverlaidByHostShown != value)
        {
          __controlsOverlaidByHostShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    bool __stateOverlayControlsShown;
    internal bool StateOverlayControlsShown
    {
      get { return __stateOverlayControlsShown; }
      set
      {
        if (__stateOverlayControlsShown != value)
        {
          __stateOverlayControlsShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    bool __shapesOverlayControlsShown;
    internal bool ShapesOverlayControlsShown
    {
      get { return __shapesOverlayControlsShown; }
      set
      {
        if (__shapesOverlayControlsShown != value)
        {
          __shapesOverlayControlsShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    bool __imageOverlayControlsShown;
    internal bool ImageOverlayControlsShown
    {
      get { return __imageOverlayControlsShown; }
      set
      {
        if (__imageOverlayControlsShown != value)
        {
          __imageOverlayControlsShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    bool __frameworkElementsOverlayControlsShown;
    internal bool FrameworkElementsOverlayControlsShown
    {
      get { return __frameworkElementsOverlayControlsShown; }
      set
      {
        if (__frameworkElementsOverlayControlsShown != value)
        {
          __frameworkElementsOverlayControlsShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    bool __videoEffectShown;
    internal bool VideoEffectShown
    {
      get { return __videoEffectShown; }
      set
      {
        if (__videoEffectShown != value)
        {
          __videoEffectShown = value;
          UpdateActualRenderingMethod();
        }
      }
    }

    /// <summary>
    /// Field initializers run before the constructor body, so this empty handler is already in
    /// place when the constructor calls UpdateActualRenderingMethod.
    /// </summary>
    internal event EventHandler ActualRenderingMethodChanged = (e, o) => { };

    public RenderingMethodModel()
    {
      // With the defaults, Composite and every flag false, the actual method stays Composite and
      // no event is raised.
      UpdateActualRenderingMethod();
    }

    private void UpdateActualRenderingMethod()
    {
      if (RenderingMethod == RenderingMethod.Auto)
      {
        // For example, Auto with every flag false gives Direct, and setting VideoEffectShown to
        // true then switches to Composite and raises ActualRenderingMethodChanged.
        if (PtzOverlayControlsShown || DigitalZoomControlShown || StateOverlayControlsShown || ControlsOverlaidByHostShown ||
            ShapesOverlayControlsShown || ImageOverlayControlsShown || FrameworkElementsOverlayControlsShown ||
            VideoEffectShown)
        {
          ActualRenderingMethod = RenderingMethod.Composite;
        }
        else
        {
          ActualRenderingMethod = RenderingMethod.Direct;
        }
      }
      else
      {
        // Direct or Composite chosen explicitly is used whatever overlays are shown.
        ActualRenderingMethod = RenderingMethod;
      }
    }
  }
}
