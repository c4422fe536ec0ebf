/*
 * Parses a line-based text model file into vertex and face lists. Each line that is not blank and
 * does not start with the comment prefix is split on spaces and dispatched on its first token. Two
 * keywords add a vertex to one of two lists, and a third adds a face: a triangle for three indices
 * or an ArrowIndexSet for four. Other keywords are ignored, and the counts are written to the
 * console at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using Common;
using DimensionArrowIndex;
using FaceIndexing;

namespace ModelParsing
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal class ModelFileReader
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModelFileReader(string fileName)
		{
			LicenseManager.Validate(typeof(ModelFileReader));
			// A null or empty name and a missing file both throw before any reading starts.
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException(StringTable.StringTable.aml(1246));
			}
			if (!File.Exists(fileName))
			{
				throw new ArgumentException(StringTable.StringTable.aml(1266), StringTable.StringTable.aml(1324));
			}
			ModelContainer container = new ModelContainer();
			ModelSection section = new ModelSection();
			container.Sections.Add(section);
			List<Vertex> vertices = new List<Vertex>();
			List<Vertex> extraVertices = new List<Vertex>();
			List<ArrowIndexSet> quadFaces = new List<ArrowIndexSet>();
			List<FaceIndices> triangleFaces = new List<FaceIndices>();
			using (StreamReader reader = File.OpenText(fileName))
			{
				int lineNumber = 0;
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// Counted before the skip checks, so reported numbers match the file's 1-based
					// line numbers even after blank or comment lines.
					lineNumber++;
					if (line.Trim() == string.Empty || line.StartsWith(StringTable.StringTable.aml(1344)))
					{
						continue;
					}
					string[] tokens = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					string keyword = tokens[0];
					if (keyword == StringTable.StringTable.aml(1350))
					{
						vertices.Add(ParseVertex(tokens));
					}
					else if (keyword == StringTable.StringTable.aml(1356))
					{
						extraVertices.Add(ParseVertex(tokens));
					}
					else if (keyword == StringTable.StringTable.aml(1364))
					{
						// The token count includes the keyword: five tokens means four indices,
						// four means three. More than four indices is rejected, and fewer than
						// three is malformed.
						if (tokens.Length > 5)
						{
							throw new NotSupportedException(string.Format(StringTable.StringTable.aml(1370), lineNumber));
						}
						if (tokens.Length < 4)
						{
							throw new FormatException(string.Format(StringTable.StringTable.aml(1472), lineNumber));
						}
						if (tokens.Length == 4)
						{
							triangleFaces.Add(new FaceIndices(ParseIndex(tokens[1]), ParseIndex(tokens[2]), ParseIndex(tokens[3])));
						}
						else
						{
							quadFaces.Add(new ArrowIndexSet(ParseIndex(tokens[1]), ParseIndex(tokens[2]), ParseIndex(tokens[3]), ParseIndex(tokens[4])));
						}
					}
				}
				Console.WriteLine(StringTable.StringTable.aml(1566), vertices.Count, extraVertices.Count, quadFaces.Count);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Vertex ParseVertex(string[] tokens)
		{
			// Uses the invariant culture, so a dot decimal separator parses the same under every
			// system locale; tokens after the third are ignored.
			return new Vertex(double.Parse(tokens[1], CultureInfo.InvariantCulture), double.Parse(tokens[2], CultureInfo.InvariantCulture), double.Parse(tokens[3], CultureInfo.InvariantCulture));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int ParseIndex(string token)
		{
			// Keeps only the part before the first slash, so 12/5/3 gives 12; the index is
			// returned as written, with no offset applied.
			string[] parts = token.Split(new char[] { '/' });
			return int.Parse(parts[0]);
		}
	}
}
