// Stand-in for UnityEngine.Matrix4x4 (Unity engine; Unity can't run here). Column-vector convention, mRC = row R, column C.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	[Serializable]
	public struct Matrix4x4
	{
		// Field order is column-major, so this[i] is field i.
		public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

		public float this[int i]
		{
			get { if ((uint)i > 15) throw new IndexOutOfRangeException(); return Unsafe.Add(ref m00, i); }
			set { if ((uint)i > 15) throw new IndexOutOfRangeException(); Unsafe.Add(ref m00, i) = value; }
		}
		public float this[int row, int column] { get { return this[row + column * 4]; } set { this[row + column * 4] = value; } }

		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }
		public static Matrix4x4 Scale(Vector3 s) { return new Matrix4x4 { m00 = s.x, m11 = s.y, m22 = s.z, m33 = 1 }; }
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return new Matrix4x4
			{
				m00 = (1 - 2 * (y * y + z * z)) * s.x, m01 = 2 * (x * y - z * w) * s.y, m02 = 2 * (x * z + y * w) * s.z, m03 = pos.x,
				m10 = 2 * (x * y + z * w) * s.x, m11 = (1 - 2 * (x * x + z * z)) * s.y, m12 = 2 * (y * z - x * w) * s.z, m13 = pos.y,
				m20 = 2 * (x * z - y * w) * s.x, m21 = 2 * (y * z + x * w) * s.y, m22 = (1 - 2 * (x * x + y * y)) * s.z, m23 = pos.z,
				m33 = 1
			};
		}
		public void SetTRS(Vector3 pos, Quaternion q, Vector3 s) { this = TRS(pos, q, s); }

		// OpenGL-style projection: camera looks down -z, depth maps to -1..1.
		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			float c = 1f / Mathf.Tan(fov * Mathf.Deg2Rad * 0.5f);
			return new Matrix4x4 { m00 = c / aspect, m11 = c, m22 = (zFar + zNear) / (zNear - zFar), m23 = 2f * zFar * zNear / (zNear - zFar), m32 = -1f };
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 m = new Matrix4x4();
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
					m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
			return m;
		}
		public static Vector4 operator *(Matrix4x4 m, Vector4 v)
		{
			return new Vector4(
				m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
				m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
				m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
				m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
		}
		public Vector3 MultiplyPoint3x4(Vector3 p) { return this * new Vector4(p.x, p.y, p.z, 1f); }

		// Gauss-Jordan elimination with partial pivoting; all zero if singular.
		public Matrix4x4 inverse
		{
			get
			{
				double[,] a = new double[4, 8];
				for (int r = 0; r < 4; r++) { for (int c = 0; c < 4; c++) a[r, c] = this[r, c]; a[r, r + 4] = 1; }
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
					if (Math.Abs(a[p, c]) < 1e-12) return new Matrix4x4();
					for (int k = 0; k < 8; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
					double d = a[c, c];
					for (int k = 0; k < 8; k++) a[c, k] /= d;
					for (int r = 0; r < 4; r++)
					{
						double f = a[r, c];
						if (r != c) for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
					}
				}
				Matrix4x4 m = new Matrix4x4();
				for (int i = 0; i < 16; i++) m[i] = (float)a[i % 4, i / 4 + 4];
				return m;
			}
		}

		/// <summary>
		/// The comparison here is exact, element by element. Unity's == compares the four columns
		/// with Vector4's approximate ==, so two nearly equal matrices count as equal there but not
		/// in this stub.
		/// </summary>
		public static bool operator ==(Matrix4x4 a, Matrix4x4 b) { return a.Equals(b); }
		public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !a.Equals(b); }
		public override bool Equals(object o)
		{
			if (!(o is Matrix4x4 m)) return false;
			for (int i = 0; i < 16; i++) if (this[i] != m[i]) return false;
			return true;
		}
		public override int GetHashCode() { return HashCode.Combine(m00, m11, m22, m33, m03, m13, m23); }
	}
}
