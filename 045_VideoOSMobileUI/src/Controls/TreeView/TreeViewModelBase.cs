/*
 * Wraps items in a tree of view-model nodes that carry tri-state check states and a selection
 * command. Setting IsChecked to true or false cascades down to every descendant; each ancestor
 * then recomputes its own state from its children and becomes null when they disagree. A node
 * raises SelectedNodeChangedEvent when its SelectedChangedCommand runs. TreeViewModelBaseHelper
 * walks these trees depth-first to collect checked leaves, clear all checks or find a node by Id.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using VideoOS.Mobile.UI.ViewModel.MVVM;

namespace VideoOS.Mobile.UI.Controls.TreeView
{
    public class TreeViewModelBase<T> : ViewModelBase where T : ITreeViewModelItem
    {
        public event EventHandler SelectedNodeChangedEvent;

        private readonly TreeViewModelBase<T> _parent;
        private readonly T _item;

        public List<TreeViewModelBase<T>> Children { get; private set; }
        private bool? _isChecked = false;

        public bool IsInitiallySelected { get; private set; }
        public string Name { get => _item.DisplayName; }
        public Guid Id { get => _item.Id; }
        public T InnerObject { get => _item; }

        public DelegateCommand<TreeViewModelBase<T>> SelectedChangedCommand { get; private set; }

        #region Public Methods
        public TreeViewModelBase(TreeViewModelBase<T> parent, T item, bool isSelected = false)
        {
            _parent = parent;
            _item = item;
            IsInitiallySelected = isSelected;
            // Children starts empty and callers fill it. The parent link comes only from the
            // constructor argument and is never derived from this list.
            Children = new List<TreeViewModelBase<T>>();
            SelectedChangedCommand = new DelegateCommand<TreeViewModelBase<T>>(SelectionChanged);
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetIsChecked(value, true, true); }
        }

        private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // This equality check ends propagation: when VerifyCheckState reaches an ancestor
            // whose computed state is unchanged, the climb toward the root stops there.
            if (value == _isChecked)
                return;

            _isChecked = value;

            // A null (mixed) value is never pushed down. Children are updated with updateParent
            // false, so they do not re-verify this node while it is still changing; the single
            // VerifyCheckState call below handles the parent.
            if (updateChildren && _isChecked.HasValue)
                Children.ForEach(c => c.SetIsChecked(_isChecked, true, false));

            if (updateParent && _parent != null)
                _parent.VerifyCheckState();

            OnPropertyChanged("IsChecked");
        }

        protected virtual void OnSelectedNodeChangedEvent()
        {
            var handler = SelectedNodeChangedEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void VerifyCheckState()
        {
            // Example: children true, true, false give true, then null at the third child, so the
            // parent shows mixed. Three true children give true. A node with no children gets
            // null.
            bool? state = null;
            for (int i = 0; i < Children.Count; i++)
            {
                var current = Children[i].IsChecked;
                if (i == 0)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            // updateChildren is false so the computed state does not overwrite the children, and
            // updateParent is true so the recomputation climbs toward the root.
            SetIsChecked(state, false, true);

        }

        #region Selection
        private void SelectionChanged(TreeViewModelBase<T> treeModelItem)
        {
            OnSelectedNodeChangedEvent();
        }
        #endregion Selection

        #endregion Public Methods
    }

    /// <summary>
    /// Interface for the model item for the TreeViewExt-control. 
    /// </summary>
    public interface ITreeViewModelItem
    {
        string DisplayName { get; }

        Guid Id { get; }
    }

    public static class TreeViewModelBaseHelper<T> where T : ITreeViewModelItem
    {
        public static IEnumerable<TreeViewModelBase<T>> GetSelectedLeaves(IEnumerable<TreeViewModelBase<T>> tree, Func<T, bool> filter = null)
        {
            var selectedLeaves = new List<TreeViewModelBase<T>>();
            foreach (var treeItem in tree)
            {
                // Only childless nodes count as leaves. A checked parent is returned only through
                // its checked descendants, and mixed or unchecked leaves are skipped before the
                // filter runs.
                if (treeItem.Children != null && treeItem.Children.Count > 0)
                {
                    selectedLeaves.AddRange(GetSelectedLeaves(treeItem.Children, filter));
                }
                else
                {
                    if (treeItem.IsChecked.HasValue)
                    {
                        if (treeItem.IsChecked.Value)
                        {
                            if (filter == null || filter(treeItem.InnerObject))
                            {
                                selectedLeaves.Add(treeItem);
                            }
                        }
                    }
                }
            }
            return selectedLeaves;
        }

        public static void Reset(IEnumerable<TreeViewModelBase<T>> tree)
        {
            foreach (var item in GetEnumerator(tree))
            {
                // Each assignment cascades through SetIsChecked, so descendants and ancestors are
                // reset too. Later visits find the value already false and return early.
                item.IsChecked = false;
            }
        }

        public static TreeViewModelBase<T> GetItemById(IEnumerable<TreeViewModelBase<T>> tree, Guid id)
        {
            TreeViewModelBase<T> item = null;
            foreach (var treeItem in GetEnumerator(tree))
            {
                if (treeItem.Id.Equals(id))
                {
                    item = treeItem;
                    break;
                }
            }
            return item;
        }

        public static IEnumerable<TreeViewModelBase<T>> GetEnumerator(IEnumerable<TreeViewModelBase<T>> tree)
        {

            // Walks the tree lazily in pre-order, yielding each node before its descendants, so
            // GetItemById stops walking as soon as it finds a match.
            foreach (var treeItem in tree)
            {
                yield return treeItem;
                if (treeItem.Children != null && treeItem.Children.Count > 0)
                {
                    foreach (var cq in GetEnumerator(treeItem.Children))
                    {
                        yield return cq;
                    }
                }
            }
        }
    }
}
