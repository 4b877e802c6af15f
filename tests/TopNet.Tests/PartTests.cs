/*
 * Tests for a tree of Part nodes. A shared helper builds one fixed two-level tree, and each test
 * changes that tree and checks what the Part methods leave behind: re-parenting, flattening a node
 * into its parent, removal, case rules of attribute and layer lookup, and traversal order. Names
 * joins part names with commas, so an expected order compares as a single string.
 */
using System;
using System.Linq;
using TopNet;
using Xunit;

namespace TopNet.Tests
{
    public class PartTests
    {
        // root -> a (a1, a2), b (b1)
        private static Part Tree(out Part a, out Part b)
        {
            // The out parameters return both first-level nodes, so tests can move and remove them
            // without searching. Tests reach a1 later as a.Children[0], which depends on children
            // keeping the order they were added in.
            Part root = new Part("root");
            a = root.NewPart("a");
            a.NewPart("a1");
            a.NewPart("a2");
            b = root.NewPart("b");
            b.NewPart("b1");
            return root;
        }

        private static string Names(System.Collections.Generic.IEnumerable<Part> parts) => string.Join(",", parts.Select(p => p.Name));

        [Fact]
        public void TreeIsBuiltMovedAndExploded()
        {
            Part root = Tree(out Part a, out Part b);
            Part a1 = a.Children[0];

            // a1 sits two links below root, so its level is 2. Ancestors starts with the part
            // itself and climbs to the root.
            Assert.Equal(2, a1.GetLev());
            Assert.True(a1.IsChildOf(root));
            Assert.False(a1.IsChildOf(b));
            Assert.Equal("a1,a,root", Names(a1.Ancestors()));
            // A null name gives no part at all, not an unnamed child.
            Assert.Null(root.NewPart(null));

            // Assigning Parent moves a1: it leaves a's children and is appended after b's existing
            // child b1.
            a1.Parent = b;
            Assert.Equal("b1,a1", Names(b.Children));
            Assert.Equal("a2", Names(a.Children));

            // After exploding, b is gone from root's children, and b1 and a1 follow a in their old
            // order, so a1's level drops from 2 to 1.
            b.Explode();
            Assert.Equal("a,b1,a1", Names(root.Children));
            Assert.Equal(1, a1.GetLev());

            a.Remove();
            Assert.Equal("b1,a1", Names(root.Children));
            // Removing a part that already has no parent does not throw and leaves it a top part.
            root.Remove();
            Assert.True(root.IsTop());
        }

        [Fact]
        public void RemovedPartIsATopAndCanBeAttachedAgain()
        {
            Part root = Tree(out Part a, out Part b);

            a.Remove();
            // A removed part is a top part at level 0. Assigning Parent attaches it again at the
            // end of b's children, two levels below root.
            Assert.True(a.IsTop());
            Assert.Equal(0, a.GetLev());

            a.Parent = b;
            Assert.Equal("b1,a", Names(b.Children));
            Assert.Equal(2, a.GetLev());
        }

        [Fact]
        public void ComputedAttributesComeBeforeStoredOnes()
        {
            Part root = Tree(out Part a, out Part b);
            a.SetLayer("L1");
            a.SetAttr("Qty", "3");
            a.SetAttr("$name", "stored");
            a.SetAttr(".prtc", "12");

            // A name starting with $ is computed and wins over a stored attribute of the same
            // name, and names match without regard to case, so "$NAME" gives the part's name "a"
            // and not "stored".
            Assert.Equal("a", a.GetAttr("$NAME"));
            Assert.Equal("1", a.GetAttr("$lev"));
            Assert.Equal("L1", a.GetAttr("$lay"));
            Assert.Equal("3", a.GetAttr("qty"));
            Assert.Null(a.GetAttr("missing"));
            int color = 0;
            // The stored ".prtc" value "12" comes back as color 12. b has no such attribute, so
            // its GetColor returns false.
            Assert.True(a.GetColor(ref color));
            Assert.Equal(12, color);
            // DelAttr reports whether anything was removed, so a second delete of the same name,
            // in any case, returns false.
            Assert.True(a.DelAttr("QTY"));
            Assert.False(a.DelAttr("QTY"));
            Assert.False(b.GetColor(ref color));
            Assert.Same(a, root.FindPartFromLayer("L1"));
            // Layer lookup, unlike attribute names, is case-sensitive.
            Assert.Null(root.FindPartFromLayer("l1"));
        }

        [Fact]
        public void TraversalsKeepTheirOrder()
        {
            Part root = Tree(out _, out _);

            // Breadth-first lists each level before the next. Both depth-first variants finish a
            // whole subtree before moving to the next sibling. The debug variant pairs each part
            // with its depth and, as expected here, visits children from last to first.
            Assert.Equal("root,a,b,a1,a2,b1", Names(root.BreadthFirstTopDownTraversal()));
            Assert.Equal("root,a,a1,a2,b,b1", Names(root.DepthFirstTopDownTraversal()));
            Assert.Equal("root,a,a1,a2,b,b1", Names(root.DepthFirstTopDownTraversal2()));
            Assert.Equal("root:0,b:1,b1:2,a:1,a2:2,a1:2", string.Join(",", root.DepthFirstTopDownTraversalDebug().Select(t => t.Item1.Name + ":" + t.Item2)));
        }

        [Fact]
        public void MovingAPartItsParentDoesNotHoldThrows()
        {
            // The test expects that ghost does not hold stray among its children even though the
            // constructor names it as the parent. Moving a part its parent does not hold throws
            // PartException.
            Part stray = new Part("stray", new Part("ghost"));

            Assert.Throws<PartException>(() => stray.Parent = new Part("other"));
        }
    }
}
