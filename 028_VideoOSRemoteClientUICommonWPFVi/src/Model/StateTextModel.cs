/*
 * Stores a per-id choice of how each state text appears, with ShowOnImage for any id that has no
 * entry, and raises StateTextAppearanceChanged only when the effective value changes.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  public class StateTextModel
  {
    public TimeSpan StateTextDelay { get; set; } = TimeSpan.FromMilliseconds(200);

    public event EventHandler StateTextAppearanceChanged = (e, o) => { };

    private Dictionary<StateTextId, StateTextAppearance> _stateTextAppearances = new Dictionary<StateTextId, StateTextAppearance>();

    public void SetStateTextAppearance(StateTextId id, StateTextAppearance appearance)
    {
      bool found = _stateTextAppearances.TryGetValue(id, out var savedAppearance);

      // An id with no entry already reads as ShowOnImage, so setting ShowOnImage for it stores
      // nothing and raises nothing; any other real change is saved and announced.
      if ((!found && appearance != StateTextAppearance.ShowOnImage) ||
          (found && savedAppearance != appearance))
      {
        _stateTextAppearances[id] = appearance;
        StateTextAppearanceChanged(this, new EventArgs());
      }
    }

    public StateTextAppearance GetStateTextAppearance(StateTextId id)
    {
      if (!_stateTextAppearances.TryGetValue(id, out StateTextAppearance appearance))
        appearance = StateTextAppearance.ShowOnImage;
      return appearance;
    }
  }

}
