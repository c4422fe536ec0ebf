/*
 * Reads a DXF-style text stream and turns it into drawing state. Header variables set DrawArea
 * settings and the active layer and text style names. Layer, text style and line type tables are
 * added to DrawArea's collections, and ReadBlockSection fills a table of LicensedComponent
 * entries. Each reader loops on ReadValue, matches values against StringTable marker strings and
 * consumes the values that follow, until it meets its own end marker; the table readers hand
 * unmatched values to SkipCommonGroup. Numbers go through ParseInt and ParseDouble, which depend
 * on the NumberFormatInfo the constructor fills, and the section names are static, so all readers
 * share them.
 */
using System;
using System.IO;
using QuataFen.Objects;
using System.Collections;
using Tao.OpenGl;
using StringTable;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Licensing;
using QuataFen.Objects.Constants;
using System.Drawing;
using App.Logging;
using System.Windows.Forms;
using Common;
using DimensionArrows;
using ColorStyle;

namespace DxfImport
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal partial class DxfReader
	{
		public DxfReader()
		{
			// Validation runs before any format setup, so if Validate throws, no reader is
			// created.
			LicenseManager.Validate(typeof(DxfReader));
			// The field initializer has already created InvariantFormat; this body sets its
			// separators, signs and digits so that parsing uses these settings rather than the
			// machine's culture.
			InvariantFormat.NumberGroupSizes = new int[] { 3 };
			InvariantFormat.CurrencyGroupSizes = new int[] { 3 };
			InvariantFormat.PercentGroupSizes = new int[] { 3 };
			InvariantFormat.PositiveSign = StringTable.StringTable.aml(32710);
			InvariantFormat.NegativeSign = StringTable.StringTable.aml(32716);
			InvariantFormat.NumberDecimalSeparator = StringTable.StringTable.aml(32722);
			InvariantFormat.NumberGroupSeparator = StringTable.StringTable.aml(32728);
			InvariantFormat.CurrencyGroupSeparator = StringTable.StringTable.aml(32734);
			InvariantFormat.CurrencyDecimalSeparator = StringTable.StringTable.aml(32740);
			InvariantFormat.CurrencySymbol = StringTable.StringTable.aml(32746);
			InvariantFormat.NaNSymbol = StringTable.StringTable.aml(32752);
			InvariantFormat.PositiveInfinitySymbol = StringTable.StringTable.aml(32762);
			InvariantFormat.NegativeInfinitySymbol = StringTable.StringTable.aml(32782);
			InvariantFormat.PercentDecimalSeparator = StringTable.StringTable.aml(32804);
			InvariantFormat.PercentGroupSeparator = StringTable.StringTable.aml(32810);
			InvariantFormat.PercentSymbol = StringTable.StringTable.aml(32816);
			InvariantFormat.PerMilleSymbol = StringTable.StringTable.aml(32822);
			InvariantFormat.NativeDigits = new string[]
			{
				StringTable.StringTable.aml(32828),
				StringTable.StringTable.aml(32834),
				StringTable.StringTable.aml(32840),
				StringTable.StringTable.aml(32846),
				StringTable.StringTable.aml(32852),
				StringTable.StringTable.aml(32858),
				StringTable.StringTable.aml(32864),
				StringTable.StringTable.aml(32870),
				StringTable.StringTable.aml(32876),
				StringTable.StringTable.aml(32882)
			};
			// Digit counts and the negative pattern only shape formatting; TryParse with
			// NumberStyles.Any reads by the signs and separators set above.
			InvariantFormat.NumberDecimalDigits = 2;
			InvariantFormat.CurrencyDecimalDigits = 2;
			InvariantFormat.NumberNegativePattern = 1;
			InvariantFormat.PercentDecimalDigits = 2;
		}
		#region 字段
		private sdDimStyle CurrentDimStyle;
		static int EntityCounter = 0;

		internal static int FileVersion;

		/// <summary>
		/// Static and shared by every reader; IsEntityOrBlockSection and IsBlockSection compare
		/// against these, so they must be assigned before those checks are relied on.
		/// </summary>
		internal static string CurrentSectionName;
		internal static string TableSectionName;
		internal static string EntitiesSectionName;
		internal static string BlocksSectionName;

		private Hashtable Bindings = new Hashtable();

		private List<sdLeader> Leaders = new List<sdLeader>();
		private Hashtable AnnotationsByHandle = new Hashtable();

		internal ArrayList Items = new ArrayList();
		//用于将字符串转换为数字
		NumberFormatInfo InvariantFormat = new NumberFormatInfo();

		/// <summary>
		/// Default until ReadHeaderVariable meets the matching header variable and overwrites it.
		/// </summary>
		internal string ActiveLayerName = StringTable.StringTable.aml(32684); 
		internal string ActiveTextStyleName = StringTable.StringTable.aml(32690);   

		static internal Hashtable StyleCache;

		/// <summary>
		/// Keyed by the value read in ReadBlockSection; for a repeated key the first entry stays.
		/// </summary>
		private Hashtable ObjectDefinitions = new Hashtable();

		#endregion

		/// <summary>
		/// Returns 0 for any text TryParse rejects, such as null, empty or out-of-range input, so a
		/// bad value cannot be told from a real zero.
		/// </summary>
		public int ParseInt(string x)
		{
			int i;
			if (int.TryParse(x, System.Globalization.NumberStyles.Any , InvariantFormat, out i))
			{
				return i;
			}
			return 0;
		}
		/// <summary>
		/// Same rule as ParseInt: any text that fails to parse yields 0.
		/// </summary>
		public double ParseDouble(string x)
		{
			double d;
			if (double.TryParse(x, System.Globalization.NumberStyles.Any ,  InvariantFormat, out d))
			{
				return d;
			}
			return 0;
		}

		internal static bool IsEntityOrBlockSection()
		{
			if (CurrentSectionName == EntitiesSectionName ||
				CurrentSectionName == BlocksSectionName)
			{
				return true;
			}
			return false;
		}
		internal static bool IsBlockSection()
		{
			if (CurrentSectionName == BlocksSectionName)
			{
				return true;
			}
			return false;
		}

		internal void ReadBlockSection(StreamReader fs)
		{
			string str = "";
			// Flags read before the first naming marker land on this placeholder, which is never
			// stored in ObjectDefinitions.
			LicensedComponent component = new LicensedComponent();
			do
			{
				str = ReadValue(fs);
				if (str == StringTable.StringTable.aml(32888))
				{
					str = ReadValue(fs);
					// Clearing str after consuming the following value keeps that value from being
					// taken as the end marker by the while test.
					str = "";
				}
				else if (str == StringTable.StringTable.aml(32894))
				{
					str = ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(32904))
				{
					str = ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(32914))
				{
					// The value becomes both the key and statusText; on a duplicate key the stored
					// entry is kept, and later flags in this section go only to the new, unstored
					// component.
					str = ReadValue(fs);
					component = new LicensedComponent();
					component.statusText = str;

					if (!ObjectDefinitions.Contains(str))
					{
						ObjectDefinitions.Add(str, component);
					}

					str = "";
				}
				else if (str == StringTable.StringTable.aml(32934))
				{
					str = ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(32944))
				{
					str = ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(32954))
				{
					// The inner loop reads until its own end marker; a value holding both
					// fragments, or equal to the third string, enables the current component, and
					// nothing here clears that again.
					do
					{
						str = ReadValue(fs);
						if (str.Contains(StringTable.StringTable.aml(32964)))
						{
							if (str.Contains(StringTable.StringTable.aml(32970)))
							{
								component.isEnabled = true;
							}
						}
						else if (str == StringTable.StringTable.aml(32988))
						{
							component.isEnabled = true;
						}
					}
					while (str != StringTable.StringTable.aml(33006));
				}
			}
			while (str != StringTable.StringTable.aml(33012));
		}
		/// <summary>
		/// 读书系统变量段落
		/// </summary>
		public void ReadHeaderVariable(string value, StreamReader reader)
		{

			// Each branch reads two values and keeps only the second; a name that matches no
			// branch reads nothing, so the stream position is unchanged.
			if (value == StringTable.StringTable.aml(33018))       //线型比例
			{
				value = ReadValue(reader);
				value = ReadValue(reader);
				DrawArea.gLineTypeScale = ParseDouble(value);
			}
			else if (value == StringTable.StringTable.aml(33038))    //点类型
			{
				value = ReadValue(reader);
				value = ReadValue(reader);
				// Unlike its neighbours, this ignores InvariantFormat and parses with the current
				// culture.
				DrawArea.ActivePointStyle = Int16.Parse(value);					//实际要求的是short int 越界检查错立刻导致异常
			}
			else if (value == StringTable.StringTable.aml(33056))   //点大小
			{
				value = ReadValue(reader);
				value = ReadValue(reader);
				DrawArea.ActivePointSize = ParseDouble(value);
			}
			else if (value == StringTable.StringTable.aml(33074))
			{
				value = ReadValue(reader);
				value = ReadValue(reader);
				ActiveLayerName = value;
			}
			else if (value == StringTable.StringTable.aml(33092))
			{
				value = ReadValue(reader);
				value = ReadValue(reader);
				ActiveTextStyleName = value;
			}
		}
		/// <summary>
		/// 读取图层
		/// </summary>
		public void ReadLayerTable(StreamReader fs)
		{
			// Values gathered in the loop describe one layer record; the layer is only created
			// after the end marker is read.
			string str = "";
			string layer = "";
			bool frozen = false;
			int Color = 0;
			int Flags = 0;
			string lineTypeName = "";
			int lineWeight = 0;
			EntityContext context = new EntityContext();

			do
			{
				str = this.ReadValue(fs);

				if (str == StringTable.StringTable.aml(33116))       // layer name
				{
					layer = ReadRawValue(fs);
					// Overwriting str keeps the name just read from being compared with the end
					// marker.
					str = StringTable.StringTable.aml(33122);
				}
				else if (str == StringTable.StringTable.aml(33134))  // layer flags
				{
					str = this.ReadValue(fs);
					Flags = ParseInt(str);
					str = StringTable.StringTable.aml(33142);
				}
				else if (str == StringTable.StringTable.aml(33154))  // linecolor
				{
					str = this.ReadValue(fs);
					Color = ParseInt(str);
					str = StringTable.StringTable.aml(33162);

					// A color of zero or less freezes the layer whatever the flags say, while the
					// color itself is still stored as read.
					if (Color <= 0)
					{
						frozen = true;
					}

				}
				else if (str == StringTable.StringTable.aml(33174))  // Line type name
				{
					// Here str keeps the raw name, so the while test compares the line type name
					// itself with the end marker.
					str = ReadRawValue(fs);
					lineTypeName = str;

				}
				else if (str == StringTable.StringTable.aml(33180))  // Lineweight enum value 
				{
					str = ReadRawValue(fs);
					lineWeight = ParseInt(str);
					str = "";
				}
				else if (this.SkipCommonGroup(str, fs, context) == 1)
				{

					str = "";
				}
			}
			while (str != StringTable.StringTable.aml(33190));

			bool locked = false;

			// The flags are peeled from high to low: 64, 32, 16 and 8 are discarded, 4 sets
			// locked, and 2 or 1 set frozen. For Flags = 5: 5/4 = 1 gives locked and tmp = 1, 1/2
			// = 0 skips, then tmp = 1 gives frozen.
			int tmp = Flags;

			int temp = tmp / 64;
			if (temp >= 1)		//64
			{
				tmp -= 64;
			}
			temp = tmp / 32;
			if (temp >= 1)	//32
			{
				tmp -= 32;
			}
			temp = tmp / 16;
			if (temp >= 1)	//16
			{
				tmp -= 16;
			}
			temp = tmp / 8;
			if (temp >= 1)	//8
			{
				tmp -= 8;
			}
			temp = tmp / 4;
			if (temp >= 1)		//4
			{
				tmp -= 4;
				locked = true;
			}
			temp = tmp / 2;
			if (temp >= 1)	//2
			{
				tmp -= 2;
				frozen = true;
			}
			temp = tmp;
			if (temp >= 1 || Color < 0)   //1
			{
				tmp--;
				frozen = true;
			}

			if (layer != "")
			{
				// Add may return null, and then every value read for this layer is dropped.
				sdLayer layer1 = DrawArea.Layers.Add(layer);
				if (layer1 != null)
				{
					// A negative lineweight is by layer, by block or the default: no width of its own.
					lineWeight = Math.Max(lineWeight, 0);
					layer1.Frozen = frozen;
					layer1.LineColor.ColorIndex = Color;
					layer1.Locked = locked;
					layer1.PenWidth = LineWeightManipulate.LineWeightRatio * lineWeight;
					// Find only sees line types already in DrawArea.LineTypes, such as those added
					// by ReadLineTypeTable.
					sdLineType lt = DrawArea.LineTypes.Find(lineTypeName);

					layer1.LineType.CopyFrom(lt);
				}
			}
		}
		/// <summary>
		/// 读取文本样式
		/// </summary>
		public void ReadTextStyleTable(StreamReader fs)
		{
			// Two different markers both fill FontName, so the later one read wins; height and
			// widthFactor stay 0 if their markers never appear.
			string str = "";
			string TextStyle = "";
			double height = 0;
			double widthFactor = 0;
			string FontName = "";
			string BigFontName = "";
			EntityContext context = new EntityContext();
			do
			{
				str = this.ReadValue(fs);

				if (str == StringTable.StringTable.aml(33196))
				{

					TextStyle = ReadRawValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33202))
				{
					BigFontName = ReadRawValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33208))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33216))  //文本高度
				{
					str = this.ReadValue(fs);
					height = ParseDouble(str);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33224))//x方向伸缩比例
				{
					str = this.ReadValue(fs);					//获取X比例
					widthFactor = ParseDouble(str);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33232))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33240))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33248))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33256))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33262))
				{
					FontName = ReadRawValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33268))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33280))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33292))
				{
					FontName = ReadRawValue(fs);
					str = "";
				}
				else if (this.SkipCommonGroup(str, fs, context) == 1)
				{

					str = "";
				}
			}
			while (str != StringTable.StringTable.aml(33304));
			// A name whose lowercase form equals the table string is renamed before the style is
			// added.
			if (TextStyle.ToLower() == StringTable.StringTable.aml(33310))
			{
				TextStyle = StringTable.StringTable.aml(33330);
			}
			try
			{
				// Without a font name, no style is added and the collected values are discarded.
				if (FontName == "")
				{
					return;
				}

				string title = System.IO.Path.GetFileNameWithoutExtension(FontName);

				// The font is only built and disposed at once; any exception from here through Add
				// is logged by ErrorLogger and the style is skipped.
				Font font = new Font(title, 10);
				font.Dispose();

				// Add already receives widthFactor and height; they are set again on the returned
				// style together with BigFontName, which a null result skips.
				sdTextStyle TXStyle = DrawArea.TextStyles.Add(FontName, "", TextStyle, QuataFen.Objects.Constants.CodePageEnum.SYSTEM, widthFactor, height);

				if (TXStyle != null)
				{
					TXStyle.BigFontName = BigFontName;
					TXStyle.WidthFactor = widthFactor;

					TXStyle.Height = height;
				}
			}
			catch (Exception ex)
			{
				new ErrorLogger(ex);
			}
		}

		/// <summary>
		/// 读取线型
		/// </summary>
		public void ReadLineTypeTable(StreamReader fs)
		{
			// Collects one line type record: a name, a descriptive text and a segment array sized
			// by a count marker. The type is added after the end marker.
			string str = "";
			string LineType = "";
			string lineText = "";
			int count;
			double[] segments = null;
			int segmentIndex = 0;
			EntityContext context = new EntityContext();
			do
			{
				str = this.ReadValue(fs);

				if (str == StringTable.StringTable.aml(33350))       // Line type name
				{
					LineType = ReadRawValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33356))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33364))  //说明文字
				{
					lineText = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33370))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33378))
				{
					str = ReadRawValue(fs);
					// The count is parsed as a double and truncated, so "4.7" gives 4 and
					// unparseable text gives 0. Each count marker starts a new array and resets
					// the index, dropping segments read earlier.
					count = (int)ParseDouble(str);
					if (count < 0)
					{
						count = 0;
					}
					segments = new double[count];
					segmentIndex = 0;
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33386))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33394))  //length of segment
				{
					str = this.ReadValue(fs);
					// Segment values seen before any count marker, or beyond the count, are
					// dropped: with a count of 2 and three values, only the first two are kept.
					if (segments != null && segmentIndex < segments.Length)
					{
						segments[segmentIndex++] = ParseDouble(str);
					}
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33402))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33410))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33418))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33428))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33436))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else if (str == StringTable.StringTable.aml(33444))
				{
					str = this.ReadValue(fs);
					str = "";
				}
				else
					if (str == StringTable.StringTable.aml(33452))
					{
						str = this.ReadValue(fs);
						str = "";
					}
					else if (str == StringTable.StringTable.aml(33460))
					{
						str = this.ReadValue(fs);
						str = "";
					}
					else if (this.SkipCommonGroup(str, fs, context) == 1)
					{

						str = "";
					}
			}
			while (str != StringTable.StringTable.aml(33466));
			// Only a line type with at least one segment is added, and it receives the description
			// read earlier as its Comments.
			if (segments != null && segments.Length > 0)
			{
				sdLineType lt = DrawArea.LineTypes.Add(LineType, segments);
				lt.Comments = lineText;
			}
		}
	}
}
