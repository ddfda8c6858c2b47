/*
 * Covers PLMesh import, export, stream save and load, transforms, face and point deletion and
 * deviation comparison, plus how PLRender keys meshes. Each test gets a new instance: the
 * constructor makes a fresh temporary folder, and Dispose deletes it with its contents. Helpers
 * write text files, import them with fixed options, and measure sizes through the bounding box of
 * a throwaway PLRender. MemStream provides the COM IStream that the stream methods take.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using PL;
using Xunit;

namespace Tests.PL
{
	public class MeshTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "pltest" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// A single quad face. The tests expect it to come back as 2 triangles.
		/// </summary>
		private const string Square = "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nf 1 2 3 4\n";

		public MeshTests() { Directory.CreateDirectory(dir); }

		public void Dispose() { Directory.Delete(dir, true); }

		private string Write(string name, string text)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// The path is passed as the assertion message, so a failed import names the file.
		/// </summary>
		private static PLMesh Import(string path, float scale = 1.0f, string guid = "G")
		{
			PLMesh m = new PLMesh();
			Assert.True(m.ImportMesh(guid, path, scale, false, false, 1, false), path);
			return m;
		}

		/// <summary>
		/// Adds every mesh to a new renderer, reads the combined box (p0 is the minimum corner, p1
		/// the maximum) and destroys the renderer. Disposing the meshes is left to the caller.
		/// </summary>
		private static GLSegment Box(params PLMesh[] meshes)
		{
			PLRender r = new PLRender();
			foreach (PLMesh m in meshes)
				r.AddMesh(m);
			GLSegment box = new GLSegment();
			Assert.True(r.BoundingBox(ref box));
			r.DeleteGLRender();
			return box;
		}

		/// <summary>
		/// n x n vertices at integer x, y with z = 0 and one quad per cell, 1-based and row-major.
		/// Grid(11) gives 121 vertices and 100 quads, which import as 200 triangles.
		/// </summary>
		private string Grid(int n)
		{
			var s = new System.Text.StringBuilder();
			for (int y = 0; y < n; y++)
				for (int x = 0; x < n; x++)
					s.Append("v " + x + " " + y + " 0\n");
			for (int y = 0; y + 1 < n; y++)
				for (int x = 0; x + 1 < n; x++)
					s.Append("f " + (y * n + x + 1) + " " + (y * n + x + 2) + " " + ((y + 1) * n + x + 2) + " " + ((y + 1) * n + x + 1) + "\n");
			return Write("grid.obj", s.ToString());
		}

		[Fact]
		public void ImportReadsEachFormatScaled()
		{
			// Binary STL: an 80-byte header, a triangle count of 1, twelve floats (the normal,
			// then three corners) and a 2-byte attribute.
			string bstl = Path.Combine(dir, "b.stl");
			using (var w = new BinaryWriter(File.Create(bstl)))
			{
				w.Write(new byte[80]);
				w.Write(1u);
				foreach (float f in new float[] { 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0 })
					w.Write(f);
				w.Write((ushort)0);
			}
			string bply = Path.Combine(dir, "b.ply");
			using (var w = new BinaryWriter(File.Create(bply)))
			{
				// Binary PLY with a uchar colour per vertex. The face record is a uchar count of 3
				// followed by three int indices, which BinaryWriter writes little-endian.
				w.Write(System.Text.Encoding.ASCII.GetBytes("ply\nformat binary_little_endian 1.0\nelement vertex 3\nproperty float x\nproperty float y\nproperty float z\nproperty uchar red\nproperty uchar green\nproperty uchar blue\nelement face 1\nproperty list uchar int vertex_indices\nend_header\n"));
				foreach (float[] v in new[] { new float[] { 0, 0, 0 }, new float[] { 1, 0, 0 }, new float[] { 0, 1, 0 } })
				{
					foreach (float f in v)
						w.Write(f);
					w.Write(new byte[] { 255, 0, 0 });
				}
				w.Write((byte)3);
				foreach (int i in new[] { 0, 1, 2 })
					w.Write(i);
			}
			// Each value is the expected face count, and 0 marks a point cloud. a.csv has a header
			// and mixes comma, semicolon and tab separators; a.pts has a count line and a fourth
			// column. Each file must still give 3 points.
			var files = new Dictionary<string, int>
			{
				[Write("a.stl", "solid t\nfacet normal 0 0 1\nouter loop\nvertex 0 0 0\nvertex 1 0 0\nvertex 0 1 0\nendloop\nendfacet\nendsolid t\n")] = 1,
				[bstl] = 1,
				[Write("a.obj", "# tri\nv 0 0 0\nv 1 0 0\nv 0 1 0\nf 1/1 2/2 3/3\n")] = 1,
				[Write("a.ply", "ply\nformat ascii 1.0\nelement vertex 3\nproperty float x\nproperty float y\nproperty float z\nelement face 1\nproperty list uchar int vertex_indices\nend_header\n0 0 0\n1 0 0\n0 1 0\n3 0 1 2\n")] = 1,
				[bply] = 1,
				[Write("a.csv", "x,y,z\n0,0,0\n1;0;0\n0\t1\t0\n")] = 0,
				[Write("a.pts", "3\n0 0 0 5\n1 0 0 5\n0 1 0 5\n")] = 0,
			};
			foreach (var f in files)
				using (PLMesh m = Import(f.Key, 2.0f))
				{
					Assert.Equal(3, m.NumVertices());
					Assert.Equal(f.Value, m.NumFaces());
					Assert.Equal(f.Value == 0, m.IsPointCloud());
					GLSegment box = Box(m);
					// Scale 2 moves the unit triangle's far corners from 1 to 2.
					Assert.Equal(2.0f, box.p1.x);
					Assert.Equal(2.0f, box.p1.y);
				}
			using (PLMesh m = new PLMesh())
			{
				// Import returns false for an .e57 extension, an empty STL and a missing file.
				Assert.False(m.ImportMesh("G", Write("a.e57", "0 0 0\n"), 1, false, false, 1, false));
				Assert.False(m.ImportMesh("G", Write("e.stl", ""), 1, false, false, 1, false));
				Assert.False(m.ImportMesh("G", Path.Combine(dir, "missing.obj"), 1, false, false, 1, false));
			}
		}

		[Fact]
		public void ImportCentresFiltersAndEstimatesNormals()
		{
			var s = new System.Text.StringBuilder();
			for (int x = 0; x < 10; x++)
				for (int y = 0; y < 10; y++)
					s.Append(x + " " + y + " 0\n");
			using (PLMesh m = new PLMesh())
			{
				Assert.True(m.ImportMesh("G", Write("c.txt", s.ToString()), 1, true, true, 2, true));
				// Centred to -4.5..4.5, then one point per 2 x 2 cell (spacing 2 x mean spacing 1).
				Assert.Equal(36, m.NumVertices());
				// Every kept point gets exactly one normal.
				Assert.Equal(36, m.NumNormals());
				GLSegment box = Box(m);
				Assert.Equal(-4.5f, box.p0.x);
				Assert.Equal(4.5f, box.p1.x);
			}
		}

		[Fact]
		public void ExportRoundTrips()
		{
			using (PLMesh m = Import(Write("s.obj", Square)))
			{
				foreach (string ext in new[] { ".stl", ".ply", ".obj" })
				{
					string path = Path.Combine(dir, "out" + ext);
					// Each format is written and read back, and the quad returns as two triangles
					// over the same four vertices.
					Assert.True(m.ExportMesh(path));
					using (PLMesh back = Import(path))
					{
						Assert.Equal(4, back.NumVertices());
						Assert.Equal(2, back.NumFaces());
						Assert.Equal(1.0f, Box(back).p1.y);
					}
				}
				// An .xyz path is refused for export.
				Assert.False(m.ExportMesh(Path.Combine(dir, "out.xyz")));
			}
			var points = new List<GLPoint3> { new GLPoint3(0, 0, 0), new GLPoint3(0.002, 0, 0), new GLPoint3(0, 0.001, 0) };
			var faces = new List<GLFace> { new GLFace(0, 1, 2) };
			string raw = Path.Combine(dir, "raw.stl");
			using (PLMesh m = new PLMesh())
				Assert.True(m.ExportRawMesh(ref points, ref faces, raw, 0.001f));
			using (PLMesh back = Import(raw))
				Assert.Equal(2.0f, Box(back).p1.x, 4);
		}

		[Fact]
		public void StreamRoundTripsAndRejectsCorruptData()
		{
			var stream = new MemStream();
			using (PLMesh m = Import(Write("s.obj", Square)))
			{
				// ID, colour and render mode are set before saving, so the load can show that all
				// three survive.
				m.SetMeshID(7);
				m.SetMeshColor(0x123456);
				m.SetRenderMode(RenderMode.Wireframe);
				PLMesh.SaveMeshesToStream(new List<PLMesh> { m }, stream);
			}
			byte[] saved = stream.Data.ToArray();
			// The save leaves the position at the end, so the stream is rewound before loading.
			stream.Data.Position = 0;
			var loaded = new List<PLMesh>();
			// 0 means success. The GUID passed in replaces the "G" the mesh was imported with.
			Assert.Equal(0, PLMesh.LoadMeshesFromStream("NEW", ref loaded, stream));
			PLMesh l = Assert.Single(loaded);
			Assert.Equal(7, l.GetMeshID());
			Assert.Equal(0x123456, l.GetMeshColor());
			Assert.Equal(RenderMode.Wireframe, l.GetRenderMode());
			Assert.Equal("NEW", l.DocumentGUID());
			Assert.Equal(4, l.NumVertices());
			Assert.Equal(2, l.NumFaces());
			l.Dispose();
			l.Dispose();   // a second Dispose releases nothing

			byte[] bad = (byte[])saved.Clone();
			bad[bad.Length - 4] = 99;     // last triangle index out of range
			// Three corrupt inputs: a changed index, a 3-byte stream and the save cut short by 5
			// bytes. Each must give a non-zero result and add no mesh.
			foreach (byte[] data in new[] { bad, new byte[] { 1, 2, 3 }, new List<byte>(saved).GetRange(0, saved.Length - 5).ToArray() })
			{
				var none = new List<PLMesh>();
				Assert.NotEqual(0, PLMesh.LoadMeshesFromStream("NEW", ref none, new MemStream(data)));
				Assert.Empty(none);
			}
		}

		[Fact]
		public void TransformPreviewsUntilAppliedOrReset()
		{
			using (PLMesh m = Import(Write("s.obj", Square)))
			{
				// Translate, rotate and reset work on a pending transform that the box already
				// shows. TransformApply bakes the transform in, so the reset after it keeps the
				// rotation.
				m.TransformTranslate(Axis.X, 5);
				Assert.Equal(5.0f, Box(m).p0.x);
				m.TransformReset();
				Assert.Equal(0.0f, Box(m).p0.x);

				m.TransformRotate(Axis.Z, 90);
				m.TransformApply();
				m.TransformReset();
				GLSegment box = Box(m);
				// Turning the unit square 90 degrees about z maps x from 0..1 to -1..0 and keeps y
				// in 0..1.
				Assert.Equal(-1.0f, box.p0.x, 4);
				Assert.Equal(1.0f, box.p1.y, 4);

				// The z = 0 plane onto the plane x = 3 (normal +x): the square stands in that plane.
				GLPlane source = new GLPlane { x1 = 0, y1 = 0, z1 = 1, format = PlaneFormat.Origin_Normal };
				GLPlane target = new GLPlane { x0 = 3, x1 = 1, format = PlaneFormat.Origin_Normal };
				m.TransformPlane(source, target);
				box = Box(m);
				// Standing in x = 3, the square has no extent in x, so both box limits are 3.
				Assert.Equal(3.0f, box.p0.x, 4);
				Assert.Equal(3.0f, box.p1.x, 4);
			}
		}

		[Fact]
		public unsafe void DecimateAndDeleteSelectedChangeCounts()
		{
			using (PLMesh m = Import(Grid(11)))
			{
				// The argument 25 is only checked through loose ranges on the 121 vertices and 200
				// triangles.
				m.Decimate(25);
				Assert.InRange(m.NumVertices(), 20, 40);
				Assert.InRange(m.NumFaces(), 1, 100);
			}
			using (PLMesh m = Import(Grid(11)))
			{
				// Nothing is selected yet, so the call returns false.
				Assert.False(m.DeleteSelectedFaces());
				// The selection is filled directly through MeshData. Faces 0 and 1 are the first
				// quad's two triangles, and they are the only faces using vertex 0.
				MeshData.Of(m.GetGLMesh()).SelectedFaces.AddRange(new[] { 0, 1 });
				Assert.True(m.DeleteSelectedFaces());
				// Vertex 0 is left with no faces and is dropped, taking the count from 121 to 120.
				Assert.Equal(198, m.NumFaces());
				Assert.Equal(120, m.NumVertices());
				// After the shift, index 119 is grid corner (10, 10). Both triangles of the last
				// quad use it, so both go, from 198 to 196.
				MeshData.Of(m.GetGLMesh()).SelectedPoints.Add(120 - 1);
				Assert.True(m.DeleteSelectedPoints());
				Assert.Equal(119, m.NumVertices());
				Assert.Equal(196, m.NumFaces());
			}
		}

		[Fact]
		public void DeviationStatsFollowKnownOffsets()
		{
			// One triangle with corners at heights 0.5, -0.25 and 0.1 above a square at z = 0 that
			// covers it. The extreme signed deviations are therefore -0.25 and 0.5.
			using (PLMesh m = Import(Write("d.obj", "v 0.2 0.2 0.5\nv 0.5 0.2 -0.25\nv 0.2 0.5 0.1\nf 1 2 3\n")))
			{
				var points = new List<GLPoint3> { new GLPoint3(-1, -1, 0), new GLPoint3(2, -1, 0), new GLPoint3(2, 2, 0), new GLPoint3(-1, 2, 0) };
				var faces = new List<GLFace> { new GLFace(0, 1, 2), new GLFace(0, 2, 3) };
				m.SetCompareModel(ref points, ref faces);
				float neg = 0, pos = 0;
				m.GetCompareStats(ref neg, ref pos);
				Assert.Equal(-0.25f, neg, 5);
				Assert.Equal(0.5f, pos, 5);
				m.SetColorMinMax(-0.1f, 0.1f, -0.3f, 0.6f);
				Assert.True(m.ExportCompareMesh(Path.Combine(dir, "dev.ply")));
				// Once the model is cleared, the stats read 0 and the deviation export returns
				// false.
				m.ClearCompareModel();
				m.GetCompareStats(ref neg, ref pos);
				Assert.Equal(0.0f, neg);
				Assert.False(m.ExportCompareMesh(Path.Combine(dir, "dev2.ply")));
			}
		}

		[Fact]
		public void RenderKeysMeshesByGuidAndIdAndPlacesThem()
		{
			// Two meshes share document GUID "A" with IDs 1 and 2. ContainsMesh finds ID 1 under
			// "A" but not under "B".
			PLRender r = new PLRender();
			using (PLMesh a = Import(Write("s.obj", Square), 1, "A"))
			using (PLMesh b = Import(Write("s.obj", Square), 1, "A"))
			{
				a.SetMeshID(1);
				b.SetMeshID(2);
				Assert.True(r.AddMesh(a));
				Assert.True(r.AddMesh(b));
				Assert.True(r.ContainsMesh(5, "A", 1));
				Assert.False(r.ContainsMesh(5, "B", 1));
				GLTransform t = new GLTransform { scale = 1 };
				t.r0.Set(1, 0, 0);
				t.r1.Set(0, 1, 0);
				t.r2.Set(0, 0, 1);
				t.trans.Set(10, 0, 0);
				// Only mesh 2 moves, by 10 in x, so the combined box's maximum x becomes 1 + 10.
				r.MeshTransform(5, "A", 2, t);
				GLSegment box = new GLSegment();
				Assert.True(r.BoundingBox(ref box));
				Assert.Equal(11.0f, box.p1.x);
				var deleted = new List<int>();
				// Keeping only ID 1 deletes mesh 2 and reports its ID.
				Assert.True(r.DeleteUnreferencedMeshes(5, "A", new List<int> { 1 }, ref deleted));
				Assert.Equal(new[] { 2 }, deleted);
				var ids = new List<int>();
				r.GetAllMeshIDs(5, "A", ids);
				Assert.Equal(new[] { 1 }, ids);
				// Inch ignores the custom value 3 and gives 0.0254, while Custom returns that
				// value.
				r.SetImportMeshScale(MeshScale.Inch, 3);
				Assert.Equal(0.0254f, r.GetImportMeshScale());
				r.SetImportMeshScale(MeshScale.Custom, 3);
				Assert.Equal(3.0f, r.GetImportMeshScale());
			}
			r.DeleteGLRender();
			// The second DeleteGLRender call must complete without throwing.
			r.DeleteGLRender();
		}

		/// <summary>An IStream over a MemoryStream, as the CAD host's document storage hands out.</summary>
		private class MemStream : IStream
		{
			/// <summary>
			/// Public so the test can rewind it and copy out the saved bytes.
			/// </summary>
			public readonly MemoryStream Data;

			public MemStream(byte[] data = null) { Data = data == null ? new MemoryStream() : new MemoryStream(data); }

			/// <summary>
			/// Reports through the optional pcbRead pointer the count actually read, which can be
			/// less than cb near the end.
			/// </summary>
			public void Read(byte[] pv, int cb, IntPtr pcbRead)
			{
				int n = Data.Read(pv, 0, cb);
				if (pcbRead != IntPtr.Zero)
					Marshal.WriteInt32(pcbRead, n);
			}

			public void Write(byte[] pv, int cb, IntPtr pcbWritten)
			{
				Data.Write(pv, 0, cb);
				if (pcbWritten != IntPtr.Zero)
					Marshal.WriteInt32(pcbWritten, cb);
			}

			/// <summary>
			/// COM seek origins 0, 1 and 2 match SeekOrigin Begin, Current and End, so a plain cast
			/// maps them.
			/// </summary>
			public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) { Data.Seek(dlibMove, (SeekOrigin)dwOrigin); }
			public void SetSize(long libNewSize) { Data.SetLength(libNewSize); }
			public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { throw new NotSupportedException(); }
			public void Commit(int grfCommitFlags) { }
			public void Revert() { }
			public void LockRegion(long libOffset, long cb, int dwLockType) { }
			public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
			/// <summary>
			/// Only cbSize is filled, taken from the stream length.
			/// </summary>
			public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag) { pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { cbSize = Data.Length }; }
			public void Clone(out IStream ppstm) { throw new NotSupportedException(); }
		}
	}
}
