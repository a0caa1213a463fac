// Plain stand-in for part of the Unity engine: Transform (hierarchy, local and world pose) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return par is null ? lp : par.TransformPoint(lp); }
			set { lp = par is null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par is null ? lr : par.rotation * lr; }
			set { lr = par is null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 lossyScale { get { return par is null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, par)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool wasActive = go.activeInHierarchy;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p is null ? ws : Div(ws, p.lossyScale);
			}
			if (wasActive != go.activeInHierarchy) Engine.Refresh(go);
		}

		// Hands this transform's place (pose, parent, children) to t, which replaces it on the object.
		internal void MoveTo(Transform t)
		{
			t.lp = lp; t.lr = lr; t.ls = ls; t.par = par;
			if (!(par is null)) par.kids[par.kids.IndexOf(this)] = t;
			foreach (var k in kids) { k.par = t; t.kids.Add(k); }
			kids.Clear();
			par = null;
			go.components[go.components.IndexOf(this)] = t;
			t.go = go;
			go.SetTransform(t);
			Engine.components.Add(t);
			destroyed = true;
		}

		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lp + lr * Vector3.Scale(ls, p);
			return par is null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(par is null)) p = par.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { Turn(Quaternion.Euler(eulers), relativeTo); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) { Turn(Quaternion.Euler(xAngle, yAngle, zAngle), relativeTo); }
		void Turn(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self) lr = lr * q;
			else rotation = q * rotation;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100f, 100f);

		// The anchor reference point in the parent's local space: the pivot's place between the anchors on the parent's rect.
		Vector2 AnchorRef()
		{
			if (!(par is RectTransform p)) return Vector2.zero;
			var r = p.rect;
			var a = new Vector2(Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
			return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
		}
		public Vector2 anchoredPosition
		{
			get { return (Vector2)lp - AnchorRef(); }
			set { var a = AnchorRef() + value; lp = new Vector3(a.x, a.y, lp.z); }
		}
		public Rect rect
		{
			get
			{
				var s = sizeDelta;
				if (par is RectTransform p) s += Vector2.Scale(p.rect.size, anchorMax - anchorMin);
				return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
			}
		}
	}
}
