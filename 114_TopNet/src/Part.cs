using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TopNet
{
	/// <summary>
	/// Classe utilizzata per rappresentare una informazione simile ad una property,
	/// ma che vine stoccata all'interno del Part
	/// </summary>
	public class PartAttribute
	{
		public PartAttribute(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }
		public string Value { get; set; }
	}

	/// <summary>
	/// Classe per rappresentazione albero strutture
	/// </summary>
	[Serializable()]
	public class Part : IEquatable<Part>
	{
		#region Fields
		static Part _topPart;
		string _name;
		string _layer;

		/// <summary>
		/// Attribute names are matched without regard to case, so "Color" and "color" are one
		/// entry.
		/// </summary>
		Dictionary<string, string> _attribs; // by default StringComparer.OrdinalIgnoreCase; ignoro lowercase/uppercase
		Part _parent;
		List<Part> _children;
		double[] _basePoint;
		readonly Guid _handle;
		string _dictEntry;
		#endregion

		#region Properties
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public Part[] Children
		{
			// Returns a copy, so callers may re-parent children while looping over it, as Explode
			// does.
			get { return _children.ToArray(); }
		}

		public IEnumerable<Part> ChildrenAsEnumerable
		{
			get
			{
				foreach (var item in _children)
				{
					yield return item;
				}
				yield break;
			}
		}

		public Part Parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public Dictionary<string, string> Attributes { get { return _attribs; } }
		public double[] BasePoint { get { return _basePoint; } }

		public static Part TopPart
		{
			// Created lazily on first read as a parentless part named "Top"; the static field is
			// shared by the whole process.
			get { return _topPart ?? (_topPart = new Part("Top", null)); }
			set { _topPart = value; }
		}

		public Guid Handle
		{
			get { return _handle; }
		}

		/// <summary>
		/// Punta di appoggio memoria
		/// </summary>
		public Object Tag { get; set; }
		public bool Visible { get; set; }
		#endregion

		#region Methods

		public bool Equals(Part other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Identity is the Guid assigned at construction, never the name, so two parts with the
			// same name stay distinct.
			return Handle.Equals(other.Handle);
		}

		public override bool Equals(Object obj)
		{
			//
			// See the full list of guidelines at
			//   http://go.microsoft.com/fwlink/?LinkID=85237
			// and also the guidance for operator== at
			//   http://go.microsoft.com/fwlink/?LinkId=85238
			//

			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((Part)obj);
		}

		public override int GetHashCode()
		{
			// Must stay consistent with Equals: both use only Handle.
			return Handle.GetHashCode();
		}

		public Part(string name)
		{
			_name = name;
			_layer = string.Empty;
			_dictEntry = string.Empty;
			_children = new List<Part>();
			_attribs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			_basePoint = new double[3];
			_handle = Guid.NewGuid();
			Visible = true;
		}

		/// <summary>
		/// Sets the parent pointer but does not add this part to the parent's children; NewPart
		/// does that step itself.
		/// </summary>
		public Part(string name, Part parent)
		{
			_name = name;
			_parent = parent;
			_layer = string.Empty;
			_dictEntry = string.Empty;
			_children = new List<Part>();
			_attribs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			_basePoint = new double[3];
			_handle = Guid.NewGuid();
			Visible = true;
		}

		/// <summary>
		/// Detaches from the old parent before attaching to the new one; if detaching fails nothing
		/// is changed and PartException is thrown. A null parent is not accepted.
		/// </summary>
		private void SetParent(Part parent)
		{
			Part originalParent = _parent;
			// Ho un padre e voglio cambiarlo
			if (originalParent != null)
			{
				bool done = originalParent.RemoveChild(this);
				if (!done)
				{
					throw new PartException("Unable to remove child in the structure");
				}
			}
			// Ho gli indirizzi dei padri
			parent.AddChild(this);

			_parent = parent; // Assegno il nuovo puntatore al padre
		}

		private void AddChild(Part prt)
		{
			_children.Add(prt);
		}

		public Part[] Ancestors()
		{
			var res = new List<Part>();
			Part item = this;
			// Result starts with this part and ends with the root, so the root is always the last
			// element.
			while (item.Parent != null)
			{
				res.Add(item);
				item = item.Parent;
			}
			res.Add(item);
			return res.ToArray();
		}

		public bool RemoveChild(Part child)
		{
			bool res = false;
			if (_children.Contains(child))
			{
				res = _children.Remove(child);
			}
			return res;
		}

		/// <summary>
		/// Rimuovo l'item dal suo padre
		/// </summary>
		public void Remove()
		{
			// arriva thisPart.parent
			var parent = _parent;

			// A part with no parent is a root and is left unchanged.
			if (_parent == null) return;
			// Iterates a copy of the children, so removing the match inside the loop does not
			// disturb enumeration.
			foreach (Part prt in parent.Children)
			{
				if (prt.Equals(this))
				{
					parent.RemoveChild(prt);
					_parent = null;
					return;
				}
			}
		}

		public string GetName()
		{
			return _name;
		}

		public void SetName(string newname)
		{
			_name = newname;
		}

		public string GetAttr(string attname)
		{
			// Names starting with "$" are computed values that take precedence over stored
			// attributes of the same name.
			if (String.Compare("$name", attname, StringComparison.InvariantCultureIgnoreCase) == 0) return _name;
			if (String.Compare("$lev", attname, StringComparison.InvariantCultureIgnoreCase) == 0) return GetLev().ToString(CultureInfo.InvariantCulture);
			if (String.Compare("$lay", attname, StringComparison.InvariantCultureIgnoreCase) == 0) return GetLayer();

			String rv;
			// Returns null when the attribute is absent.
			_attribs.TryGetValue(attname, out rv);
			return rv;
		}

		/// <summary>
		/// Restituisce una lista dei PartAttribute utilizzati
		/// </summary>
		public IEnumerable<PartAttribute> GetAllAttr()
		{
			var ListAttrib = new List<PartAttribute>();

			foreach (var item in _attribs)
			{
                var partAtt = new PartAttribute(item.Key,item.Value);
                ListAttrib.Add(partAtt);
			}

			// Returns a snapshot; changes to the part afterwards are not reflected.
			return ListAttrib.AsReadOnly();
		}

		public bool SetAttr(string attname, string attval)
		{
			_attribs[attname] = attval;
			return true;
		}

		public bool DelAttr(string attname)
		{
			bool res = false;
			if (_attribs.ContainsKey(attname))
			{
				res = _attribs.Remove(attname);
			}
			return res;
		}

		/// <summary>
		/// Returns the live array, so writes by the caller change this part's base point.
		/// </summary>
		public double[] GetBasePoint()
		{
			return _basePoint;
		}

		public void SetBasePoint(double x, double y, double z)
		{
			_basePoint[0] = x;
			_basePoint[1] = y;
			_basePoint[2] = z;
		}

		public Part NewPart(string name)
		{
			// A null name creates nothing and returns null rather than throwing.
			if (name == null) return null;

			Part newPart = new Part(name, this);
			_children.Add(newPart);

			return newPart;
		}

		/// <summary>
		/// Verifica se il Part corrente è un discendente (child) del
		/// Part prt
		/// </summary>
		public bool IsChildOf(Part prt)
		{
			bool bret = false;

			Part prim = this;

			// Walks up through all ancestors, not only the direct parent; a part is never a child
			// of itself.
			while (prim.Parent != null)
			{
				if (prim.Parent.Equals(prt))
				{
					bret = true;
					break;
				}
				prim = prim.Parent;
			}

			return bret;
		}

		public bool HasChildren()
		{
			return _children.Count > 0;
		}

		public bool IsTop()
		{
			return _parent == null;
		}

		public int GetLev()
		{
			// The root is level 0, its children level 1, and so on.
			int nLev = 0;
			Part prim = this;
			while (prim.Parent != null)
			{
				nLev++;
				prim = prim.Parent;
			}
			return nLev;
		}

		public void SetLayer(string layer)
		{
			_layer = layer;
		}

		public string GetLayer()
		{
			return _layer;
		}
		/// <summary>
		/// Recupera il primo part con il layer indicato a partire dall'oggetto attuale
		/// </summary>
		public Part FindPartFromLayer(string s)
		{
			// Layer names are compared with case sensitivity, unlike attribute names.
			if (_layer.Equals(s, StringComparison.InvariantCulture))
			{
				return this;
			}

			Part res = null;
			foreach (var part in BreadthFirstTopDownTraversal())
			{
				if (part._layer.Equals(s, StringComparison.InvariantCulture))
				{
					res = part;
					break;
				}
			}

			return res;
		}

		public void Explode()
		{
			// if this is the one at the top, nothing to do
			var parent = Parent;
			if (parent == null) return;

			// Children move up to the grandparent in their original order, then this part detaches
			// itself; its own child list ends up empty.
			foreach (var child in Children)
			{
				child.Parent = parent;
			}
			Remove();
		}

		/// <summary>
		/// Restituisce il colore custom assegnato al Part, se assegnato
		/// </summary>
		public bool GetColor(ref int customColor)
		{
			// The value must parse as an integer; otherwise false is returned and customColor may
			// be reset to 0 by TryParse.
			string attr = GetAttr(".prtc"); // "prtc" = is "part color" custom color
			if (string.IsNullOrEmpty(attr))
			{
				return false;
			}
			return int.TryParse(attr, out customColor);
		}

		public void SetDictEntry(string val)
		{
			_dictEntry = val;
		}

		public string GetDictEntry()
		{
			return _dictEntry;
		}

		#region Various iterators

		/// <summary>
		/// Iteriamo l'albero per livelli, preservando l'ordine dall'alto verso il basso
		/// Cosi' come in VB
		/// </summary>
		public IEnumerable<Part> BreadthFirstTopDownTraversal() // should stand alone, without parent changes
		{
			var q = new Queue<Part>();
			q.Enqueue(this);
			while (q.Count > 0)
			{
				Part current = q.Dequeue();
				yield return current;
				// Children are queued in list order, so each level is yielded left to right.
				foreach (var child in current.Children)
				{
					q.Enqueue(child);
				}
			}
			yield break;
		}

		/// <summary>
		/// Depth-first search (DFS), top-down. Preservando l'ordine
		/// </summary>
		public IEnumerable<Part> DepthFirstTopDownTraversal() // should stand alone, without parent changes
		{
			var s = new Stack<Part>();
			s.Push(this);
			while (s.Count > 0)
			{
				Part current = s.Pop();
				yield return current;
				Part[] children = current.Children;
				// Pushed in reverse so the first child is popped, and yielded, first.
				for (int i = children.Length - 1; i >= 0; i--)
				{
					s.Push(children[i]);
				}
			}
			yield break;
		}

		public IEnumerable<Part> DepthFirstTopDownTraversal2()
		{
			// should stand alone, without parent changes
			Part current = this;
			yield return current;
			foreach (var item in current.Children)
			{
				foreach (var item2 in item.DepthFirstTopDownTraversal2())
				{
					yield return item2;
				}
			}
			yield break;
		}

		public IEnumerable<Tuple<Part, int>> DepthFirstTopDownTraversalDebug(int level = 0)
		{
			// should stand alone, without parent changes
			Part current = this;
			yield return new Tuple<Part, int>(current, level);
			// Walks children from last to first, so sibling order is the reverse of
			// DepthFirstTopDownTraversal; the level counts from the starting part, not the root.
			for (int i = current.Children.Length - 1; i >= 0; i--)
			{
				foreach (var item in current.Children[i].DepthFirstTopDownTraversalDebug(level + 1))
				{
					yield return new Tuple<Part, int>(item.Item1, item.Item2);
				}
			}
			yield break;
		}

		#endregion
		#endregion
	}
}
