/*
 * Keeps a table of term-to-translation string pairs in a Hashtable and answers lookups against it.
 * The constructor passes license validation and a bootstrap call, then creates an empty table.
 * PopulateDefaults fills the table with fixed pairs obtained from StringTable.StringTable.aml.
 * ImportEntries discards the current contents, reloads them from a text file, and then writes the
 * loaded pairs to a second file. Translate lowercases its argument and returns the stored value,
 * or the lowercased term when nothing is stored. All methods share the one translations field, so
 * whichever of PopulateDefaults or ImportEntries ran last decides what Translate sees.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.IO;
using System.Resources;
using Tao.OpenGl;
using System.Xml.Serialization;
using System.Management;

namespace Localization
{
	/// <summary>
	/// LicenseManager.Validate in the constructor reads this attribute to pick
	/// Common.LicenseKeyProvider as the provider that decides whether an instance may be created.
	/// </summary>
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class LocalizationTable
	{
		/// <summary>
		/// Public, so other code can read or replace the table directly. The default Hashtable
		/// comparer is case-sensitive and Translate lowercases every lookup, so a key holding any
		/// uppercase letter is stored but can never be found through Translate.
		/// </summary>
		public Hashtable translations;

		/// <summary>
		/// Every method in this class carries NoInlining, which keeps the JIT from inlining it into
		/// its callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocalizationTable()
		{
			// Validate throws LicenseException when the provider refuses a license. In that case
			// the next two steps never run and no instance is returned.
			LicenseManager.Validate(typeof(LocalizationTable));
			// This runs after validation succeeds and before translations is assigned, so the
			// field is still null while the call executes.
			RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
			// The table starts empty, so on a fresh instance Translate returns every lowercased
			// term unchanged until PopulateDefaults or ImportEntries fills it.
			this.translations = new Hashtable();
		}

		/// <summary>
		/// Adds each fixed pair with Hashtable.Add, key first and value second, without clearing
		/// the table. Add throws ArgumentException when the key is already present. Run this on a
		/// table that does not yet hold these keys, such as a freshly built one or one that was
		/// just cleared. Calling it twice in a row throws at the first pair.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PopulateDefaults()
		{
			// Each line adds one pair. Both key and value are whatever aml returns for the numbers
			// passed as they stand.
			this.translations.Add(StringTable.StringTable.aml(82782), StringTable.StringTable.aml(82790));
			this.translations.Add(StringTable.StringTable.aml(82806), StringTable.StringTable.aml(82812));
			this.translations.Add(StringTable.StringTable.aml(82822), StringTable.StringTable.aml(82830));
			this.translations.Add(StringTable.StringTable.aml(82842), StringTable.StringTable.aml(82850));
			this.translations.Add(StringTable.StringTable.aml(82868), StringTable.StringTable.aml(82876));
			this.translations.Add(StringTable.StringTable.aml(82894), StringTable.StringTable.aml(82902));
			this.translations.Add(StringTable.StringTable.aml(82916), StringTable.StringTable.aml(82926));
			this.translations.Add(StringTable.StringTable.aml(82942), StringTable.StringTable.aml(82950));
			this.translations.Add(StringTable.StringTable.aml(82966), StringTable.StringTable.aml(82976));
			this.translations.Add(StringTable.StringTable.aml(82994), StringTable.StringTable.aml(83004));
			this.translations.Add(StringTable.StringTable.aml(83022), StringTable.StringTable.aml(83034));
			this.translations.Add(StringTable.StringTable.aml(83054), StringTable.StringTable.aml(83064));
			this.translations.Add(StringTable.StringTable.aml(83080), StringTable.StringTable.aml(83092));
			this.translations.Add(StringTable.StringTable.aml(83110), StringTable.StringTable.aml(83122));
			this.translations.Add(StringTable.StringTable.aml(83142), StringTable.StringTable.aml(83150));
			this.translations.Add(StringTable.StringTable.aml(83170), StringTable.StringTable.aml(83178));
			this.translations.Add(StringTable.StringTable.aml(83194), StringTable.StringTable.aml(83200));
			this.translations.Add(StringTable.StringTable.aml(83214), StringTable.StringTable.aml(83222));
			this.translations.Add(StringTable.StringTable.aml(83238), StringTable.StringTable.aml(83246));
			this.translations.Add(StringTable.StringTable.aml(83258), StringTable.StringTable.aml(83266));
			this.translations.Add(StringTable.StringTable.aml(83282), StringTable.StringTable.aml(83290));
			this.translations.Add(StringTable.StringTable.aml(83310), StringTable.StringTable.aml(83318));
			this.translations.Add(StringTable.StringTable.aml(83338), StringTable.StringTable.aml(83348));
			this.translations.Add(StringTable.StringTable.aml(83370), StringTable.StringTable.aml(83378));
			this.translations.Add(StringTable.StringTable.aml(83392), StringTable.StringTable.aml(83398));
			this.translations.Add(StringTable.StringTable.aml(83414), StringTable.StringTable.aml(83422));
			this.translations.Add(StringTable.StringTable.aml(83442), StringTable.StringTable.aml(83450));
			this.translations.Add(StringTable.StringTable.aml(83474), StringTable.StringTable.aml(83484));
			this.translations.Add(StringTable.StringTable.aml(83500), StringTable.StringTable.aml(83510));
			this.translations.Add(StringTable.StringTable.aml(83528), StringTable.StringTable.aml(83536));
			this.translations.Add(StringTable.StringTable.aml(83556), StringTable.StringTable.aml(83564));
			this.translations.Add(StringTable.StringTable.aml(83576), StringTable.StringTable.aml(83586));
			this.translations.Add(StringTable.StringTable.aml(83600), StringTable.StringTable.aml(83616));
			this.translations.Add(StringTable.StringTable.aml(83630), StringTable.StringTable.aml(83638));
			this.translations.Add(StringTable.StringTable.aml(83650), StringTable.StringTable.aml(83656));
			this.translations.Add(StringTable.StringTable.aml(83676), StringTable.StringTable.aml(83684));
			this.translations.Add(StringTable.StringTable.aml(83696), StringTable.StringTable.aml(83706));
			this.translations.Add(StringTable.StringTable.aml(83722), StringTable.StringTable.aml(83732));
			this.translations.Add(StringTable.StringTable.aml(83756), StringTable.StringTable.aml(83766));
			this.translations.Add(StringTable.StringTable.aml(83790), StringTable.StringTable.aml(83800));
			this.translations.Add(StringTable.StringTable.aml(83826), StringTable.StringTable.aml(83836));
			this.translations.Add(StringTable.StringTable.aml(83858), StringTable.StringTable.aml(83868));
			this.translations.Add(StringTable.StringTable.aml(83894), StringTable.StringTable.aml(83904));
			this.translations.Add(StringTable.StringTable.aml(83930), StringTable.StringTable.aml(83940));
			this.translations.Add(StringTable.StringTable.aml(83958), StringTable.StringTable.aml(83966));
			this.translations.Add(StringTable.StringTable.aml(83978), StringTable.StringTable.aml(83988));
			this.translations.Add(StringTable.StringTable.aml(84004), StringTable.StringTable.aml(84012));
			this.translations.Add(StringTable.StringTable.aml(84026), StringTable.StringTable.aml(84036));
			this.translations.Add(StringTable.StringTable.aml(84058), StringTable.StringTable.aml(84066));
			this.translations.Add(StringTable.StringTable.aml(84086), StringTable.StringTable.aml(84094));
			this.translations.Add(StringTable.StringTable.aml(84108), StringTable.StringTable.aml(84116));
			this.translations.Add(StringTable.StringTable.aml(84130), StringTable.StringTable.aml(84140));
			this.translations.Add(StringTable.StringTable.aml(84166), StringTable.StringTable.aml(84176));
			this.translations.Add(StringTable.StringTable.aml(84202), StringTable.StringTable.aml(84210));
			this.translations.Add(StringTable.StringTable.aml(84232), StringTable.StringTable.aml(84242));
			this.translations.Add(StringTable.StringTable.aml(84264), StringTable.StringTable.aml(84272));
			this.translations.Add(StringTable.StringTable.aml(84294), StringTable.StringTable.aml(84304));
			this.translations.Add(StringTable.StringTable.aml(84324), StringTable.StringTable.aml(84332));
			this.translations.Add(StringTable.StringTable.aml(84346), StringTable.StringTable.aml(84354));
			this.translations.Add(StringTable.StringTable.aml(84368), StringTable.StringTable.aml(84376));
			this.translations.Add(StringTable.StringTable.aml(84392), StringTable.StringTable.aml(84398));
			this.translations.Add(StringTable.StringTable.aml(84412), StringTable.StringTable.aml(84420));
			this.translations.Add(StringTable.StringTable.aml(84436), StringTable.StringTable.aml(84444));
			this.translations.Add(StringTable.StringTable.aml(84462), StringTable.StringTable.aml(84470));
			this.translations.Add(StringTable.StringTable.aml(84486), StringTable.StringTable.aml(84498));
			this.translations.Add(StringTable.StringTable.aml(84510), StringTable.StringTable.aml(84520));
			this.translations.Add(StringTable.StringTable.aml(84536), StringTable.StringTable.aml(84542));
			this.translations.Add(StringTable.StringTable.aml(84558), StringTable.StringTable.aml(84564));
			this.translations.Add(StringTable.StringTable.aml(84588), StringTable.StringTable.aml(84596));
			this.translations.Add(StringTable.StringTable.aml(84622), StringTable.StringTable.aml(84630));
			this.translations.Add(StringTable.StringTable.aml(84648), StringTable.StringTable.aml(84662));
			this.translations.Add(StringTable.StringTable.aml(84686), StringTable.StringTable.aml(84702));
			this.translations.Add(StringTable.StringTable.aml(84728), StringTable.StringTable.aml(84734));
			this.translations.Add(StringTable.StringTable.aml(84750), StringTable.StringTable.aml(84758));
			this.translations.Add(StringTable.StringTable.aml(84772), StringTable.StringTable.aml(84780));
			this.translations.Add(StringTable.StringTable.aml(84802), StringTable.StringTable.aml(84810));
			this.translations.Add(StringTable.StringTable.aml(84822), StringTable.StringTable.aml(84828));
			this.translations.Add(StringTable.StringTable.aml(84844), StringTable.StringTable.aml(84852));
			this.translations.Add(StringTable.StringTable.aml(84870), StringTable.StringTable.aml(84878));
			this.translations.Add(StringTable.StringTable.aml(84892), StringTable.StringTable.aml(84902));
			this.translations.Add(StringTable.StringTable.aml(84918), StringTable.StringTable.aml(84928));
			this.translations.Add(StringTable.StringTable.aml(84944), StringTable.StringTable.aml(84952));
			this.translations.Add(StringTable.StringTable.aml(84974), StringTable.StringTable.aml(84982));
			this.translations.Add(StringTable.StringTable.aml(85004), StringTable.StringTable.aml(85012));
			this.translations.Add(StringTable.StringTable.aml(85032), StringTable.StringTable.aml(85038));
			this.translations.Add(StringTable.StringTable.aml(85050), StringTable.StringTable.aml(85058));
			this.translations.Add(StringTable.StringTable.aml(85072), StringTable.StringTable.aml(85082));
			this.translations.Add(StringTable.StringTable.aml(85098), StringTable.StringTable.aml(85106));
			this.translations.Add(StringTable.StringTable.aml(85124), StringTable.StringTable.aml(85134));
			this.translations.Add(StringTable.StringTable.aml(85154), StringTable.StringTable.aml(85162));
			this.translations.Add(StringTable.StringTable.aml(85174), StringTable.StringTable.aml(85198));
			this.translations.Add(StringTable.StringTable.aml(85216), StringTable.StringTable.aml(85224));
			this.translations.Add(StringTable.StringTable.aml(85240), StringTable.StringTable.aml(85248));
			this.translations.Add(StringTable.StringTable.aml(85266), StringTable.StringTable.aml(85274));
			this.translations.Add(StringTable.StringTable.aml(85286), StringTable.StringTable.aml(85294));
			this.translations.Add(StringTable.StringTable.aml(85314), StringTable.StringTable.aml(85324));
			this.translations.Add(StringTable.StringTable.aml(85346), StringTable.StringTable.aml(85360));
			this.translations.Add(StringTable.StringTable.aml(85380), StringTable.StringTable.aml(85396));
			this.translations.Add(StringTable.StringTable.aml(85418), StringTable.StringTable.aml(85428));
			this.translations.Add(StringTable.StringTable.aml(85446), StringTable.StringTable.aml(85454));
			this.translations.Add(StringTable.StringTable.aml(85472), StringTable.StringTable.aml(85478));
			this.translations.Add(StringTable.StringTable.aml(85490), StringTable.StringTable.aml(85498));
			this.translations.Add(StringTable.StringTable.aml(85520), StringTable.StringTable.aml(85528));
			this.translations.Add(StringTable.StringTable.aml(85546), StringTable.StringTable.aml(85554));
			this.translations.Add(StringTable.StringTable.aml(85570), StringTable.StringTable.aml(85578));
			this.translations.Add(StringTable.StringTable.aml(85602), StringTable.StringTable.aml(85610));
			this.translations.Add(StringTable.StringTable.aml(85624), StringTable.StringTable.aml(85632));
			this.translations.Add(StringTable.StringTable.aml(85648), StringTable.StringTable.aml(85656));
			this.translations.Add(StringTable.StringTable.aml(85670), StringTable.StringTable.aml(85680));
			this.translations.Add(StringTable.StringTable.aml(85696), StringTable.StringTable.aml(85704));
			this.translations.Add(StringTable.StringTable.aml(85718), StringTable.StringTable.aml(85724));
			this.translations.Add(StringTable.StringTable.aml(85734), StringTable.StringTable.aml(85740));
			this.translations.Add(StringTable.StringTable.aml(85756), StringTable.StringTable.aml(85764));
			this.translations.Add(StringTable.StringTable.aml(85780), StringTable.StringTable.aml(85788));
			this.translations.Add(StringTable.StringTable.aml(85800), StringTable.StringTable.aml(85808));
			this.translations.Add(StringTable.StringTable.aml(85826), StringTable.StringTable.aml(85834));
			this.translations.Add(StringTable.StringTable.aml(85848), StringTable.StringTable.aml(85856));
			this.translations.Add(StringTable.StringTable.aml(85870), StringTable.StringTable.aml(85880));
			this.translations.Add(StringTable.StringTable.aml(85896), StringTable.StringTable.aml(85902));
			this.translations.Add(StringTable.StringTable.aml(85912), StringTable.StringTable.aml(85920));
			this.translations.Add(StringTable.StringTable.aml(85932), StringTable.StringTable.aml(85940));
			this.translations.Add(StringTable.StringTable.aml(85962), StringTable.StringTable.aml(85970));
			this.translations.Add(StringTable.StringTable.aml(85984), StringTable.StringTable.aml(85992));
			this.translations.Add(StringTable.StringTable.aml(86006), StringTable.StringTable.aml(86014));
			this.translations.Add(StringTable.StringTable.aml(86028), StringTable.StringTable.aml(86038));
			this.translations.Add(StringTable.StringTable.aml(86056), StringTable.StringTable.aml(86064));
			this.translations.Add(StringTable.StringTable.aml(86076), StringTable.StringTable.aml(86084));
			this.translations.Add(StringTable.StringTable.aml(86102), StringTable.StringTable.aml(86120));
			this.translations.Add(StringTable.StringTable.aml(86154), StringTable.StringTable.aml(86168));
			this.translations.Add(StringTable.StringTable.aml(86192), StringTable.StringTable.aml(86202));
			this.translations.Add(StringTable.StringTable.aml(86220), StringTable.StringTable.aml(86234));
			this.translations.Add(StringTable.StringTable.aml(86246), StringTable.StringTable.aml(86254));
			this.translations.Add(StringTable.StringTable.aml(86270), StringTable.StringTable.aml(86278));
			this.translations.Add(StringTable.StringTable.aml(86292), StringTable.StringTable.aml(86300));
			this.translations.Add(StringTable.StringTable.aml(86314), StringTable.StringTable.aml(86324));
			this.translations.Add(StringTable.StringTable.aml(86340), StringTable.StringTable.aml(86348));
			this.translations.Add(StringTable.StringTable.aml(86362), StringTable.StringTable.aml(86368));
			this.translations.Add(StringTable.StringTable.aml(86384), StringTable.StringTable.aml(86392));
			this.translations.Add(StringTable.StringTable.aml(86412), StringTable.StringTable.aml(86420));
			this.translations.Add(StringTable.StringTable.aml(86438), StringTable.StringTable.aml(86446));
			this.translations.Add(StringTable.StringTable.aml(86460), StringTable.StringTable.aml(86470));
			this.translations.Add(StringTable.StringTable.aml(86490), StringTable.StringTable.aml(86500));
			this.translations.Add(StringTable.StringTable.aml(86522), StringTable.StringTable.aml(86544));
			this.translations.Add(StringTable.StringTable.aml(86560), StringTable.StringTable.aml(86570));
			this.translations.Add(StringTable.StringTable.aml(86586), StringTable.StringTable.aml(86596));
			this.translations.Add(StringTable.StringTable.aml(86612), StringTable.StringTable.aml(86624));
			this.translations.Add(StringTable.StringTable.aml(86642), StringTable.StringTable.aml(86652));
			this.translations.Add(StringTable.StringTable.aml(86670), StringTable.StringTable.aml(86678));
			this.translations.Add(StringTable.StringTable.aml(86694), StringTable.StringTable.aml(86702));
			this.translations.Add(StringTable.StringTable.aml(86722), StringTable.StringTable.aml(86730));
			this.translations.Add(StringTable.StringTable.aml(86746), StringTable.StringTable.aml(86752));
			this.translations.Add(StringTable.StringTable.aml(86770), StringTable.StringTable.aml(86778));
			this.translations.Add(StringTable.StringTable.aml(86790), StringTable.StringTable.aml(86798));
			this.translations.Add(StringTable.StringTable.aml(86812), StringTable.StringTable.aml(86822));
			this.translations.Add(StringTable.StringTable.aml(86838), StringTable.StringTable.aml(86846));
			this.translations.Add(StringTable.StringTable.aml(86868), StringTable.StringTable.aml(86878));
			this.translations.Add(StringTable.StringTable.aml(86894), StringTable.StringTable.aml(86902));
			this.translations.Add(StringTable.StringTable.aml(86916), StringTable.StringTable.aml(86926));
			this.translations.Add(StringTable.StringTable.aml(86940), StringTable.StringTable.aml(86948));
			this.translations.Add(StringTable.StringTable.aml(86960), StringTable.StringTable.aml(86968));
			this.translations.Add(StringTable.StringTable.aml(86982), StringTable.StringTable.aml(86990));
			this.translations.Add(StringTable.StringTable.aml(87004), StringTable.StringTable.aml(87014));
			this.translations.Add(StringTable.StringTable.aml(87030), StringTable.StringTable.aml(87040));
			this.translations.Add(StringTable.StringTable.aml(87062), StringTable.StringTable.aml(87070));
			this.translations.Add(StringTable.StringTable.aml(87084), StringTable.StringTable.aml(87092));
			this.translations.Add(StringTable.StringTable.aml(87112), StringTable.StringTable.aml(87118));
			this.translations.Add(StringTable.StringTable.aml(87132), StringTable.StringTable.aml(87140));
			this.translations.Add(StringTable.StringTable.aml(87156), StringTable.StringTable.aml(87164));
			this.translations.Add(StringTable.StringTable.aml(87180), StringTable.StringTable.aml(87188));
			this.translations.Add(StringTable.StringTable.aml(87210), StringTable.StringTable.aml(87218));
			this.translations.Add(StringTable.StringTable.aml(87238), StringTable.StringTable.aml(87246));
			this.translations.Add(StringTable.StringTable.aml(87266), StringTable.StringTable.aml(87274));
			this.translations.Add(StringTable.StringTable.aml(87292), StringTable.StringTable.aml(87302));
			this.translations.Add(StringTable.StringTable.aml(87324), StringTable.StringTable.aml(87332));
			this.translations.Add(StringTable.StringTable.aml(87344), StringTable.StringTable.aml(87352));
			this.translations.Add(StringTable.StringTable.aml(87364), StringTable.StringTable.aml(87372));
			this.translations.Add(StringTable.StringTable.aml(87386), StringTable.StringTable.aml(87396));
			this.translations.Add(StringTable.StringTable.aml(87412), StringTable.StringTable.aml(87420));
			this.translations.Add(StringTable.StringTable.aml(87434), StringTable.StringTable.aml(87444));
			this.translations.Add(StringTable.StringTable.aml(87460), StringTable.StringTable.aml(87470));
			this.translations.Add(StringTable.StringTable.aml(87484), StringTable.StringTable.aml(87490));
			this.translations.Add(StringTable.StringTable.aml(87502), StringTable.StringTable.aml(87510));
			this.translations.Add(StringTable.StringTable.aml(87524), StringTable.StringTable.aml(87532));

			// Pairs are added in sequence. If any Add throws, every pair before it stays in the
			// table and none after it is added.
			this.translations.Add(StringTable.StringTable.aml(87550), StringTable.StringTable.aml(87558));
			this.translations.Add(StringTable.StringTable.aml(87578), StringTable.StringTable.aml(87588));
			this.translations.Add(StringTable.StringTable.aml(87604), StringTable.StringTable.aml(87612));
			this.translations.Add(StringTable.StringTable.aml(87628), StringTable.StringTable.aml(87634));
			this.translations.Add(StringTable.StringTable.aml(87650), StringTable.StringTable.aml(87658));
			this.translations.Add(StringTable.StringTable.aml(87676), StringTable.StringTable.aml(87684));
			this.translations.Add(StringTable.StringTable.aml(87698), StringTable.StringTable.aml(87706));
			this.translations.Add(StringTable.StringTable.aml(87722), StringTable.StringTable.aml(87728));
			this.translations.Add(StringTable.StringTable.aml(87746), StringTable.StringTable.aml(87754));
			this.translations.Add(StringTable.StringTable.aml(87772), StringTable.StringTable.aml(87780));
			this.translations.Add(StringTable.StringTable.aml(87794), StringTable.StringTable.aml(87804));
			this.translations.Add(StringTable.StringTable.aml(87820), StringTable.StringTable.aml(87828));
			this.translations.Add(StringTable.StringTable.aml(87842), StringTable.StringTable.aml(87850));
			this.translations.Add(StringTable.StringTable.aml(87862), StringTable.StringTable.aml(87872));
			this.translations.Add(StringTable.StringTable.aml(87886), StringTable.StringTable.aml(87892));
			this.translations.Add(StringTable.StringTable.aml(87904), StringTable.StringTable.aml(87922));
			this.translations.Add(StringTable.StringTable.aml(87938), StringTable.StringTable.aml(87956));
			this.translations.Add(StringTable.StringTable.aml(87968), StringTable.StringTable.aml(87990));
			this.translations.Add(StringTable.StringTable.aml(88006), StringTable.StringTable.aml(88024));
			this.translations.Add(StringTable.StringTable.aml(88046), StringTable.StringTable.aml(88066));
			this.translations.Add(StringTable.StringTable.aml(88082), StringTable.StringTable.aml(88102));
			this.translations.Add(StringTable.StringTable.aml(88118), StringTable.StringTable.aml(88138));
			this.translations.Add(StringTable.StringTable.aml(88162), StringTable.StringTable.aml(88180));
			this.translations.Add(StringTable.StringTable.aml(88194), StringTable.StringTable.aml(88214));
			this.translations.Add(StringTable.StringTable.aml(88228), StringTable.StringTable.aml(88246));
			this.translations.Add(StringTable.StringTable.aml(88266), StringTable.StringTable.aml(88286));
			this.translations.Add(StringTable.StringTable.aml(88310), StringTable.StringTable.aml(88328));
			this.translations.Add(StringTable.StringTable.aml(88342), StringTable.StringTable.aml(88362));
			// After this last pair, the table holds all these pairs plus anything that was already
			// in it before the call.
			this.translations.Add(StringTable.StringTable.aml(88378), StringTable.StringTable.aml(88392));
		}

		/// <summary>
		/// A null term throws NullReferenceException at ToLower. ToLower uses the current culture,
		/// so the lowered form, and therefore which key matches, can differ between cultures.
		/// Example: with "save" mapped to "x", Translate("SAVE") lowers to "save" and returns "x".
		/// Translate("Quit") with no entry returns "quit", not the caller's original casing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Translate(string term)
		{
			term = term.ToLower();
			// The Hashtable indexer returns null for a missing key instead of throwing. This test
			// therefore sends both absent keys and keys stored with a null value to the fallback
			// below.
			if (this.translations[term] != null)
			{
				// The as cast yields null for a value that is not a string. The shown code only
				// ever stores strings, so stored values come back unchanged.
				return this.translations[term] as string;
			}
			// term was reassigned above, so the fallback is the lowercased copy, not the argument
			// as passed.
			return term;
		}

		/// <summary>
		/// Reads path line by line and skips lines that begin with a fixed prefix. It splits each
		/// other line and keeps only lines that split into exactly two parts. From each kept value
		/// it removes two fixed substrings, lowercases key and value, and stores them in the table
		/// and in two parallel lists. Once the reader is closed, it writes every kept pair, in file
		/// order, to a second file. The previous table contents are always discarded, even if the
		/// read later fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ImportEntries(string path)
		{
			// Clear runs before the file is opened. If the StreamReader constructor throws
			// (missing file, bad path), the table is left empty and any earlier entries, including
			// defaults, are gone.
			this.translations.Clear();
			string separators = StringTable.StringTable.aml(88414);
			// Each character of the string acts as a separator on its own; the string as a whole
			// is not matched.
			char[] separatorChars = separators.ToCharArray();
			string[] parts = null;
			// Created outside the try. If construction throws, the finally block is never entered,
			// but nothing was opened that would need closing.
			StreamReader streamReader = new StreamReader(path);
			string text = "";
			// keys and values stay index-aligned, entry i of one pairing with entry i of the
			// other, in the order the lines were read. Hashtable enumeration does not keep
			// insertion order, so these lists are what let the output follow the input order.
			List<string> keys = new List<string>();
			List<string> values = new List<string>();
			try
			{
				while ((text = streamReader.ReadLine()) != null)
				{
					// Lines starting with this prefix are neither added to the table nor written
					// to the output file.
					if (!text.StartsWith(StringTable.StringTable.aml(88420)))
					{
						// Split with a count of 20 returns at most 20 substrings, the last one
						// holding the rest of the line. A line with exactly one separator
						// character yields two parts and is kept. A separator at the end of the
						// line still gives two parts, with an empty value. A line with no
						// separator gives one part, and a line with two or more gives three or
						// more; both are skipped. An empty line gives a single empty part and is
						// skipped too.
						parts = text.Split(separatorChars, 20);
						if (parts.Length == 2)
						{
							// Both substrings are removed everywhere they occur, but only from the
							// value. The key is used as split, so any spaces or other characters
							// around it stay part of the key.
							string value = parts[1].Replace(StringTable.StringTable.aml(88426), "");
							value = value.Replace(StringTable.StringTable.aml(88432), "");
							// Add throws ArgumentException on a duplicate key after lowercasing,
							// for example two lines whose keys differ only in case. The throw
							// leaves the loop and the finally block closes the reader. The table
							// keeps the pairs added so far, and the output file is not written.
							// Because Add comes before the two list appends, a failed Add never
							// leaves the lists out of step with the table.
							this.translations.Add(parts[0].ToLower(), value.ToLower());
							keys.Add(parts[0].ToLower());
							values.Add(value.ToLower());
						}
					}
				}
			}
			finally
			{
				// Closing in finally releases the input file whether the loop ends normally or a
				// line throws.
				streamReader.Close();
			}
			// Reached only when the whole input was read without an exception. The
			// StreamWriter(string) constructor creates the file or overwrites an existing one, so
			// each import replaces the previous output completely.
			StreamWriter streamWriter = new StreamWriter(StringTable.StringTable.aml(88438));
			for (int i = 0; i < keys.Count; i++)
			{
				// Writes one output line per kept pair, in read order: a fixed leading string, the
				// key, a fixed middle string, the value, and a fixed trailing string. Example: if
				// three input lines were kept, exactly three lines are written, in the same order.
				streamWriter.WriteLine(StringTable.StringTable.aml(88458) + keys[i] + StringTable.StringTable.aml(88490) + values[i] + StringTable.StringTable.aml(88500));
			}
			// Close flushes the writer's buffer. Text still buffered when the writer is left
			// unclosed may never reach the file.
			streamWriter.Close();
		}
	}
}
