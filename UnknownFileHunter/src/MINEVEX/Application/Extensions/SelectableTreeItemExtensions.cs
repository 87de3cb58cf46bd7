/*
 * Collects the selected leaf items under a set of roots by walking each subtree depth-first with
 * an explicit stack. Items that have children are never returned, even when they are selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using UFH.Application.Models.ModelBase;

namespace MINEVEX.Application.Extensions
{
    public static class SelectableTreeItemExtensions
    {
        public static ISelectableTreeItem<T>[] GetSelectedItemsWithItemsPriority<T>(this IEnumerable<ISelectableTreeItem<T>> inItems) where T : class, ISelectableTreeItem<T>
        {
            var result = new List<ISelectableTreeItem<T>>();
            var stack = new Stack<ISelectableTreeItem<T>>();
            foreach (var inItem in inItems)
            {
                var item = inItem;
                while (true)
                {
                    // An item counts only when IsSelected compares equal to true. A null Items
                    // collection is treated as empty, which makes the item a leaf.
                    if (item.IsSelected == true && !(item.Items ?? Enumerable.Empty<T>()).Any())
                    {
                        result.Add(item);
                    }
                    var children = item.Items ?? Enumerable.Empty<T>();
                    foreach (var child in children)
                    {
                        stack.Push(child);
                    }

                    // Children come off the stack in reverse order, so the last child's subtree is
                    // visited first. The stack is empty again before the next root starts.
                    if (stack.Any())
                    {
                        item = stack.Pop();
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return result.ToArray();
        }
    }
}
