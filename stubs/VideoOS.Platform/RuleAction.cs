// Stands in for the host SDK (VideoOS.Platform.RuleAction): rule actions a plug-in offers to the rule engine.
using System;
using System.Collections.ObjectModel;
using VideoOS.Platform.Data;

namespace VideoOS.Platform.RuleAction
{
    public class ActionElement
    {
        public string DefaultText { get; set; }
        public Collection<Guid> ItemKinds { get; set; } = new Collection<Guid>();
    }

    public class ActionDefinition
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string SelectionText { get; set; }
        public string DescriptionText { get; set; }
        public ActionElement ActionItemKind { get; set; }
        public ActionElement ActionItemKind2 { get; set; }
    }

    public abstract class ActionManager
    {
        public abstract Collection<ActionDefinition> GetActionDefinitions();
        public abstract void ExecuteAction(Guid actionId, Collection<FQID> actionItems, BaseEvent sourceEvent);
        /// <summary>Action with a second list of items (ActionItemKind2).</summary>
        public virtual void ExecuteAction2(Guid actionId, Collection<FQID> actionItems, Collection<FQID> actionItems2, BaseEvent sourceEvent)
            => ExecuteAction(actionId, actionItems, sourceEvent);
        public virtual void Init() { }
        public virtual void Close() { }
    }
}
