/*
 * Serializes polyface and 3D-solid objects into one text file built from three sources: a header
 * template copied minus its first line, blocks generated per mesh, and a footer template copied
 * whole. SaveMeshToFile drives the whole pass. WriteHeader and WriteFooter read their templates,
 * and WritePoint and WriteColor format one coordinate triple or one four-component colour per
 * line. Every literal fragment comes from the string table, so the code only fixes the order and
 * the counts. Objects of any other type are skipped, and the mesh count written up front equals
 * the number of generated blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;

using QuataFen.Objects;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using Strings = global::StringTable.StringTable;

namespace Export.Mesh {
	[LicenseProvider(typeof(global::Common.LicenseKeyProvider))]
	internal class MeshExporter {
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal MeshExporter() {
			// LicenseManager.Validate throws LicenseException when the provider named in the class
			// attribute grants no license, so a failed check stops construction before any other
			// step runs.
			LicenseManager.Validate(typeof(MeshExporter));
			global::RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
		}
		/// <summary>
		/// Writes the file in one fixed order: header, count lines, one block per qualifying
		/// object, fixed trailing lines, footer. WriteHeader and WriteFooter run inside the try, so
		/// a missing template still reaches the finally and closes the output, leaving a partly
		/// written file on disk.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal  void  SaveMeshToFile(string path,List<sdBase> objects) {
			// The existing file is removed first because FileMode.CreateNew throws if the file
			// exists. FileShare.None keeps others from opening the file while it is written.
			if(File.Exists(path)) {
				File.Delete(path);
			}
			FileStream stream=new FileStream(path,FileMode.CreateNew,FileAccess.Write,FileShare.None);
			StreamWriter writer=new StreamWriter(stream);
			try {
				WriteHeader(writer);
				// Counted before any block is written because the count appears ahead of the
				// blocks. It matches the number of times meshIndex advances below, because both
				// loops test the same two types.
				int meshCount=0;
				for(int i=0;i<objects.Count;++i) {
					if(objects[i]is sdPolyface || objects[i]is sd3dSolid) {
						meshCount++;
					}
				}
				// The same count is spliced into five consecutive lines. A list with no meshes
				// gives 0 here, and no blocks follow.
				writer.WriteLine(Strings.aml(6362)+meshCount.ToString()+Strings.aml(6400));
				writer.WriteLine(Strings.aml(6406)+meshCount.ToString()+Strings.aml(6496));
				writer.WriteLine(Strings.aml(6504)+meshCount.ToString()+Strings.aml(6588));
				writer.WriteLine(Strings.aml(6596)+meshCount.ToString()+Strings.aml(6682));
				writer.WriteLine(Strings.aml(6690)+meshCount.ToString()+Strings.aml(6774));
				writer.WriteLine(Strings.aml(6782));
				writer.WriteLine(Strings.aml(6812));
				writer.WriteLine(Strings.aml(6864));
				writer.WriteLine(Strings.aml(6890));
				writer.WriteLine(Strings.aml(6928)+meshCount.ToString()+Strings.aml(6984));
				writer.WriteLine(Strings.aml(6992));
				// Numbers the blocks 0, 1, 2 in list order among qualifying objects only, so with
				// the list [polyface, line, solid] the solid gets index 1, not 2.
				int meshIndex=0;
				for(int index=0;index<objects.Count;++index) {
					// A polyface block has three data sections (positions, normals, colours), each
					// followed by lines stating its entry count, and all three hold the same
					// number of entries.
					if(objects[index]is sdPolyface) {
						sdPolyface polyface=objects[index]as sdPolyface;
						writer.WriteLine(Strings.aml(7044)+meshIndex.ToString()+Strings.aml(7068));
						writer.WriteLine(Strings.aml(7104)+meshIndex.ToString()+Strings.aml(7128));
						WriteColor(writer,polyface.LineColor.Components);
						writer.WriteLine(Strings.aml(7142));
						writer.WriteLine(Strings.aml(7150)+meshIndex.ToString()+Strings.aml(7210));
						writer.WriteLine(Strings.aml(7258)+meshIndex.ToString()+Strings.aml(7382));
						writer.WriteLine(Strings.aml(7392));
						// Each face becomes two triangles, vertex slots 2-3-0 and 0-1-2, which
						// splits it along the diagonal from slot 0 to slot 2; each face therefore
						// needs at least four slots. Math.Abs drops the sign of a stored index, so
						// -4 and 4 select the same vertex. Positions come from VertexList.
						for(int j=0;j<polyface.FaceList.Count;++j) {
							Face3d face=polyface.FaceList[j];
							WritePoint(writer,polyface.VertexList[Math.Abs(face.VertexIndices[2])]);
							WritePoint(writer,polyface.VertexList[Math.Abs(face.VertexIndices[3])]);
							WritePoint(writer,polyface.VertexList[Math.Abs(face.VertexIndices[0])]);
							WritePoint(writer,polyface.VertexList[Math.Abs(face.VertexIndices[0])]);
							WritePoint(writer,polyface.VertexList[Math.Abs(face.VertexIndices[1])]);
							WritePoint(writer,polyface.VertexList[Math.Abs(face.VertexIndices[2])]);
						}
						writer.WriteLine(Strings.aml(7420));
						writer.WriteLine(Strings.aml(7428));
						writer.WriteLine(Strings.aml(7582)+meshIndex.ToString()+Strings.aml(7642));
						// Entry count is faces × 2 triangles × 3 points, so 10 faces give 60,
						// matching the six WritePoint calls per face above.
						writer.WriteLine(Strings.aml(7672)+meshIndex.ToString()+Strings.aml(7732)+(polyface.FaceList.Count*2*3).ToString()+Strings.aml(7758));
						writer.WriteLine(Strings.aml(7764)+meshIndex.ToString()+Strings.aml(7820));
						writer.WriteLine(Strings.aml(7868)+meshIndex.ToString()+Strings.aml(7986));
						writer.WriteLine(Strings.aml(7996));
						// Normals follow the same slot order as the positions, so entry n of each
						// section describes the same point. RecalculateVertexNormals runs on each
						// face before its normals are read, and the normals come from Vertices,
						// not VertexList.
						for(int j=0;j<polyface.FaceList.Count;++j) {
							Face3d face=polyface.FaceList[j];
							face.RecalculateVertexNormals();
							WritePoint(writer,polyface.Vertices[Math.Abs(face.VertexIndices[2])].VertexNormal);
							WritePoint(writer,polyface.Vertices[Math.Abs(face.VertexIndices[3])].VertexNormal);
							WritePoint(writer,polyface.Vertices[Math.Abs(face.VertexIndices[0])].VertexNormal);
							WritePoint(writer,polyface.Vertices[Math.Abs(face.VertexIndices[0])].VertexNormal);
							WritePoint(writer,polyface.Vertices[Math.Abs(face.VertexIndices[1])].VertexNormal);
							WritePoint(writer,polyface.Vertices[Math.Abs(face.VertexIndices[2])].VertexNormal);
						}
						writer.WriteLine(Strings.aml(8032));
						writer.WriteLine(Strings.aml(8040));
						writer.WriteLine(Strings.aml(8204)+meshIndex.ToString()+Strings.aml(8260));
						writer.WriteLine(Strings.aml(8290)+meshIndex.ToString()+Strings.aml(8346)+(polyface.FaceList.Count*2*3).ToString()+Strings.aml(8372));
						writer.WriteLine(Strings.aml(8378)+meshIndex.ToString()+Strings.aml(8432));
						writer.WriteLine(Strings.aml(8480)+meshIndex.ToString()+Strings.aml(8596));
						writer.WriteLine(Strings.aml(8606));
						// One colour line per point, six per face, keeps this section's count
						// equal to the other two; every point gets the object's LineColor.
						for(int j=0;j<polyface.FaceList.Count;++j) {
							WriteColor(writer,polyface.LineColor.Components);
							WriteColor(writer,polyface.LineColor.Components);
							WriteColor(writer,polyface.LineColor.Components);
							WriteColor(writer,polyface.LineColor.Components);
							WriteColor(writer,polyface.LineColor.Components);
							WriteColor(writer,polyface.LineColor.Components);
						}
						writer.WriteLine(Strings.aml(8628));
						writer.WriteLine(Strings.aml(8636));
						writer.WriteLine(Strings.aml(8786)+meshIndex.ToString()+Strings.aml(8840));
						writer.WriteLine(Strings.aml(8870)+meshIndex.ToString()+Strings.aml(8924)+(polyface.FaceList.Count*2*3).ToString()+Strings.aml(8950));
						meshIndex++;
					} else if(objects[index]is sd3dSolid) {
						sd3dSolid solid=objects[index]as sd3dSolid;
						writer.WriteLine(Strings.aml(8956)+meshIndex.ToString()+Strings.aml(8980));
						writer.WriteLine(Strings.aml(9016)+meshIndex.ToString()+Strings.aml(9040));
						WriteColor(writer,solid.LineColor.Components);
						writer.WriteLine(Strings.aml(9054));
						writer.WriteLine(Strings.aml(9062)+meshIndex.ToString()+Strings.aml(9122));
						writer.WriteLine(Strings.aml(9170)+meshIndex.ToString()+Strings.aml(9294));
						writer.WriteLine(Strings.aml(9304));
						for(int j=0;j<solid.Triangles.Count;++j) {
							Face3d face=solid.Triangles[j];
							WritePoint(writer,solid.Vertices[Math.Abs(face.VertexIndices[0])].Position);
							WritePoint(writer,solid.Vertices[Math.Abs(face.VertexIndices[1])].Position);
							WritePoint(writer,solid.Vertices[Math.Abs(face.VertexIndices[2])].Position);
						}
						writer.WriteLine(Strings.aml(9332));
						writer.WriteLine(Strings.aml(9340));
						writer.WriteLine(Strings.aml(9494)+meshIndex.ToString()+Strings.aml(9554));
						writer.WriteLine(Strings.aml(9584)+meshIndex.ToString()+Strings.aml(9644)+(solid.Triangles.Count*3).ToString()+Strings.aml(9670));
						writer.WriteLine(Strings.aml(9676)+meshIndex.ToString()+Strings.aml(9732));
						writer.WriteLine(Strings.aml(9780)+meshIndex.ToString()+Strings.aml(9898));
						writer.WriteLine(Strings.aml(9908));
						// Unlike the polyface branch, nothing is recalculated here; each vertex's
						// stored Normal is written as it is.
						for(int j=0;j<solid.Triangles.Count;++j) {
							Face3d face=solid.Triangles[j];
							WritePoint(writer,solid.Vertices[Math.Abs(face.VertexIndices[0])].Normal);
							WritePoint(writer,solid.Vertices[Math.Abs(face.VertexIndices[1])].Normal);
							WritePoint(writer,solid.Vertices[Math.Abs(face.VertexIndices[2])].Normal);
						}
						writer.WriteLine(Strings.aml(9944));
						writer.WriteLine(Strings.aml(9952));
						writer.WriteLine(Strings.aml(10116)+meshIndex.ToString()+Strings.aml(10172));
						writer.WriteLine(Strings.aml(10202)+meshIndex.ToString()+Strings.aml(10258)+(solid.Triangles.Count*3).ToString()+Strings.aml(10284));
						writer.WriteLine(Strings.aml(10290)+meshIndex.ToString()+Strings.aml(10344));
						writer.WriteLine(Strings.aml(10392)+meshIndex.ToString()+Strings.aml(10508));
						writer.WriteLine(Strings.aml(10518));
						for(int j=0;j<solid.Triangles.Count;++j) {
							WriteColor(writer,solid.LineColor.Components);
							WriteColor(writer,solid.LineColor.Components);
							WriteColor(writer,solid.LineColor.Components);
						}
						writer.WriteLine(Strings.aml(10540));
						writer.WriteLine(Strings.aml(10548));
						writer.WriteLine(Strings.aml(10698)+meshIndex.ToString()+Strings.aml(10752));
						writer.WriteLine(Strings.aml(10782)+meshIndex.ToString()+Strings.aml(10836)+(solid.Triangles.Count*3).ToString()+Strings.aml(10862));
						meshIndex++;
					}
				}
				// These trailing lines do not depend on the objects, so they appear even when the
				// count is 0.
				writer.WriteLine(Strings.aml(10868));
				writer.WriteLine(Strings.aml(10874));
				writer.WriteLine(Strings.aml(10922));
				writer.WriteLine(Strings.aml(11036));
				writer.WriteLine(Strings.aml(11144));
				writer.WriteLine(Strings.aml(11280));
				writer.WriteLine(Strings.aml(11422));
				writer.WriteLine(Strings.aml(11582));
				writer.WriteLine(Strings.aml(11704));
				writer.WriteLine(Strings.aml(11822));
				writer.WriteLine(Strings.aml(11856));
				writer.WriteLine(Strings.aml(11886));
				writer.WriteLine(Strings.aml(11958));
				writer.WriteLine(Strings.aml(12070));
				writer.WriteLine(Strings.aml(12182));
				writer.WriteLine(Strings.aml(12292));
				writer.WriteLine(Strings.aml(12300));
				writer.WriteLine(Strings.aml(12330));
				writer.WriteLine(Strings.aml(12420));
				writer.WriteLine(Strings.aml(12544));
				writer.WriteLine(Strings.aml(12668));
				writer.WriteLine(Strings.aml(12790));
				writer.WriteLine(Strings.aml(12798));
				writer.WriteLine(Strings.aml(12828));
				writer.WriteLine(Strings.aml(12928));
				writer.WriteLine(Strings.aml(13042));
				writer.WriteLine(Strings.aml(13156));
				writer.WriteLine(Strings.aml(13268));
				writer.WriteLine(Strings.aml(13276));
				writer.WriteLine(Strings.aml(13306));
				writer.WriteLine(Strings.aml(13404));
				writer.WriteLine(Strings.aml(13516));
				writer.WriteLine(Strings.aml(13628));
				writer.WriteLine(Strings.aml(13738));
				writer.WriteLine(Strings.aml(13746));
				writer.WriteLine(Strings.aml(13752));
				writer.WriteLine(Strings.aml(13866));
				writer.WriteLine(Strings.aml(13978));
				writer.WriteLine(Strings.aml(14012));
				writer.WriteLine(Strings.aml(14088));
				writer.WriteLine(Strings.aml(14154));
				writer.WriteLine(Strings.aml(14198));
				writer.WriteLine(Strings.aml(14222));
				writer.WriteLine(Strings.aml(14296));
				writer.WriteLine(Strings.aml(14396));
				writer.WriteLine(Strings.aml(14618));
				writer.WriteLine(Strings.aml(14764));
				writer.WriteLine(Strings.aml(14794));
				writer.WriteLine(Strings.aml(14868));
				writer.WriteLine(Strings.aml(14904));
				writer.WriteLine(Strings.aml(14940));
				writer.WriteLine(Strings.aml(14974));
				writer.WriteLine(Strings.aml(14982));
				writer.WriteLine(Strings.aml(15112));
				writer.WriteLine(Strings.aml(15368));
				writer.WriteLine(Strings.aml(15492));
				writer.WriteLine(Strings.aml(15736));
				writer.WriteLine(Strings.aml(15862));
				writer.WriteLine(Strings.aml(16110));
				writer.WriteLine(Strings.aml(16258));
				writer.WriteLine(Strings.aml(16264));
				WriteFooter(writer);
			} finally {
				// Closing the writer flushes buffered text; the stream close is then a second close of
				// the same stream.
				writer.Close();
				stream.Close();
			}
		}
		/// <summary>
		/// InvariantCulture keeps '.' as the decimal separator whatever the machine locale, so 1.5
		/// is never written as 1,5.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WritePoint(StreamWriter writer,Point3D point) {
			writer.WriteLine(point.X.ToString(CultureInfo.InvariantCulture)+Strings.aml(16270)+point.Y.ToString(CultureInfo.InvariantCulture)+Strings.aml(16276)+point.Z.ToString(CultureInfo.InvariantCulture)+Strings.aml(16282));
		}
		/// <summary>
		/// Writes the first four entries with invariant formatting. An array shorter than four
		/// throws IndexOutOfRangeException, which propagates out of SaveMeshToFile.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private  void WriteColor(StreamWriter writer,float[] color) {
			writer.WriteLine(color[0].ToString(CultureInfo.InvariantCulture)+Strings.aml(16288)+color[1].ToString(CultureInfo.InvariantCulture)+Strings.aml(16294)+color[2].ToString(CultureInfo.InvariantCulture)+Strings.aml(16300)+color[3].ToString(CultureInfo.InvariantCulture)+Strings.aml(16306));
		}
		/// <summary>
		/// Copies the header template, whose path comes from the string table, after discarding its
		/// first line. The header is decoded with Encoding.Default, while the footer uses the
		/// StreamReader default, so the two templates may be read with different encodings. A
		/// missing template throws FileNotFoundException.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private  void WriteHeader(StreamWriter writer) {
			FileStream stream=File.Open(Strings.aml(16312),FileMode.Open,FileAccess.Read,FileShare.Write);
			Encoding encoding=Encoding.Default;
			StreamReader reader=new StreamReader(stream,encoding);
			// The first line is read and thrown away. If nothing follows it, ReadToEnd returns an
			// empty string and WriteLine emits just a line break.
			reader.ReadLine();
			string header=reader.ReadToEnd();
			writer.WriteLine(header);
			reader.Close();
			stream.Close();
		}
		/// <summary>
		/// Copies the whole footer template, first line included, and WriteLine adds one more line
		/// break after it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private  void WriteFooter(StreamWriter writer) {
			FileStream stream=File.Open(Strings.aml(16334),FileMode.Open,FileAccess.Read,FileShare.Write);
			StreamReader reader=new StreamReader(stream);
			string footer=reader.ReadToEnd();
			writer.WriteLine(footer);
			reader.Close();
			stream.Close();
		}
	}
}
