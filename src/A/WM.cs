using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace A
{
	/// <summary>
	/// Holds one key-to-text table per supported locale, built once from a multi-column text asset;
	/// lookups go through the current game locale.
	/// </summary>
	public sealed class WM
	{
		private static char reservedChar1;
		private static char reservedChar2;
		private static char reservedChar3;
		private static char reservedChar4;
		private static Dictionary<string, int> fontIndexByName;

		protected Dictionary<EGameLocale, Dictionary<string, string>> translations = new Dictionary<EGameLocale, Dictionary<string, string>>();

		/// <summary>
		/// Implements the behavior initializing the component.
		/// </summary>
		public WM(TextAsset bwt)
		{
			List<string> strRaiz2 = Global.Helper.GetUnicodeTextFields(bwt);

			// Only these seven locales get tables, so C(string) uses the EN_GB table when
			// the current locale is any other, such as ZH_CN or KO_KR.
			translations.Clear();
			translations.Add(EGameLocale.IT_TU, new Dictionary<string, string>());
			translations.Add(EGameLocale.EN_GB, new Dictionary<string, string>());
			translations.Add(EGameLocale.DE_DE, new Dictionary<string, string>());
			translations.Add(EGameLocale.FR_FR, new Dictionary<string, string>());
			translations.Add(EGameLocale.ES_ES, new Dictionary<string, string>());
			translations.Add(EGameLocale.BR_PT, new Dictionary<string, string>());
			translations.Add(EGameLocale.TR_TU, new Dictionary<string, string>());

			// Each row is a key followed by seven translations in fixed column order; x starts at
			// 1 and advances a whole row per step, so a short final row throws when x + 7 runs
			// past the end.
			for (int x = 1; x < strRaiz2.Count; x += XQ.C(61794))
			{
				string text = strRaiz2[x];
				// Duplicates are detected on the EN_GB table only, and the first row wins for
				// every locale; later rows with the same key are skipped entirely.
				if (translations[EGameLocale.EN_GB].ContainsKey(text))
				{
					if (Platform.IsUnityEditor)
						Debug.Log(WQ.C(46452) + strRaiz2[x] + WQ.C(263121));
				}
				else
				{
					// Column order is EN_GB, IT_TU, DE_DE, FR_FR, ES_ES, BR_PT, TR_TU, which
					// differs from the order the tables were added, so the offsets must be kept as
					// they are.
					translations[EGameLocale.EN_GB].Add(text, WM.F(strRaiz2[x + 1]));

					translations[EGameLocale.IT_TU].Add(text, WM.F(strRaiz2[x + 2]));

					translations[EGameLocale.DE_DE].Add(text, WM.F(strRaiz2[x + 3]));

					translations[EGameLocale.FR_FR].Add(text, WM.F(strRaiz2[x + 4]));

					translations[EGameLocale.ES_ES].Add(text, WM.F(strRaiz2[x + 5]));

					translations[EGameLocale.BR_PT].Add(text, WM.F(strRaiz2[x + 6]));

					translations[EGameLocale.TR_TU].Add(text, WM.F(strRaiz2[x + 7]));
				}
			}
		}

		/// <summary>
		/// Gets the translated value for a specific key from the current <see cref="T:UnityEngine.TextAsset" /> data source.
		/// </summary>
		/// <param name="str">Translation key.</param>
		public string C(string str)
		{
			EGameLocale locale = Global.Helper.GetCurrentGameLocale();
			Dictionary<string, string> dictionary;
			if (!translations.TryGetValue(locale, out dictionary))
			{
				dictionary = translations[EGameLocale.EN_GB];
			}
			// A missing key yields an empty string, not the key itself, so untranslated text shows
			// as blank.
			if (dictionary.ContainsKey(str))
			{
				return dictionary[str];
			}

			if (Platform.IsUnityEditor)
			{
				Debug.LogError("Texto nao encontrado[" + str + "] [locale:" +
					locale + "]");
			}

			return string.Empty;
		}

		/// <summary>C under the names the other code versions use.</summary>
		public string GetText(string str)
		{
			return C(str);
		}

		public string Get(string str)
		{
			return C(str);
		}

		/// <summary>
		/// The descriptive A code looks texts up by number: the number is a hidden-string offset
		/// whose string is the key.
		/// </summary>
		public string this[int ix]
		{
			get { return C(WQ.C(ix)); }
		}

		/// <summary>
		/// Gets the font name based on the locale.
		/// </summary>
		/// <param name="str">Default font name.</param>
		public string D(string str)
		{
			string result = str;
			if (result != null)
			{
				// The name-to-index map is built lazily on first use and shared by every instance.
				if (fontIndexByName == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(4);
					dictionary.Add("Chango", 0);
					dictionary.Add("Lilita One", 1);
					dictionary.Add("Bangers", 2);
					dictionary.Add("Fredoka", 3);
					fontIndexByName = dictionary;
				}
				int num;
				// Unknown names and null both fall through to an empty string, never to the name
				// passed in.
				if (fontIndexByName.TryGetValue(result, out num))
				{
					switch (num)
					{
						// Every family maps to a ZH_CN font, a KO_KR font, or one default path for
						// every other locale; the paths are resource locations and must exist
						// under those exact names.
						case 0:
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.ZH_CN)
							{
								return "FullFonts/TW_ChangoOld";
							}
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.KO_KR)
							{
								return "FullFonts/KR_Chango";
							}
							return "Fonts/RussianONLYWhiteoutBEVNEW";
						case 1:
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.ZH_CN)
							{
								return "FullFonts/TW_Lilita";
							}
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.KO_KR)
							{
								return "FullFonts/KR_Lilita";
							}
							return "FullFonts/LilitaOne-Regular_RussianONLY";
						case 2:
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.ZH_CN)
							{
								return "FullFonts/TW_BangerSC";
							}
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.KO_KR)
							{
								return "FullFonts/KR_BangerSC";
							}
							return "FullFonts/Bangers_RU";
						case 3:
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.ZH_CN)
							{
								return "FullFonts/TW_FredokaOne";
							}
							if (Global.Helper.GetCurrentGameLocale() == EGameLocale.KO_KR)
							{
								return "FullFonts/KR_FredokaOne";
							}
							return "FullFonts/fredoka_RU";
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the translated value for a specific key with special characters.
		/// </summary>
		/// <param name="str">Translation.</param>
		/// <param name="obj">Replacement param.</param>
		public static string C(string str, object obj)
		{
			// Formatting happens before the escape codes are replaced, so a placeholder value
			// containing one of the codes is converted too.
			str = string.Format(str, obj);
			return WM.F(str);
		}

		/// <summary>
		/// Gets the translated value for a specific key with special characters.
		/// </summary>
		/// <param name="str">Translation.</param>
		/// <param name="obj1">First replacement param.</param>
		/// <param name="obj2">Second replacement param.</param>
		public static string E(string str, object obj1, object obj2)
		{
			str = string.Format(str, obj1, obj2);
			return WM.F(str);
		}

		/// <summary>
		/// Gets the translated value for a specific key with special characters.
		/// </summary>
		/// <param name="str">Translation.</param>
		/// <param name="obj1">First replacement param.</param>
		/// <param name="obj2">Second replacement param.</param>
		/// <param name="obj3">Third replacement param.</param>
		public static string D(string str, object obj1, object obj2, object obj3)
		{
			str = string.Format(str, obj1, obj2, obj3);
			return WM.F(str);
		}

		/// <summary>
		/// Gets the translated value for a specific key with special characters.
		/// </summary>
		/// <param name="str">Translation.</param>
		/// <param name="obj2">List of replacement params.</param>
		public static string C(string str, params object[] obj2)
		{
			str = string.Format(str, obj2);
			return WM.F(str);
		}

		/// <summary>
		/// Replace coded special characters in a string.
		/// </summary>
		/// <param name="str">Translation.</param>
		public static string F(string str)
		{
			str = str.Replace("%na", 'è'.ToString());
			str = str.Replace("/na", 'é'.ToString());
			str = str.Replace("%no", 'ê'.ToString());
			str = str.Replace("/no", 'ë'.ToString());
			return str;
		}

		/// <summary>
		/// Determines if a specific char is one of the two special chars.
		/// </summary>
		/// <param name="str">Char to test.</param>
		public static bool C(char str)
		{
			return str == XQ.C(61690) || str == XQ.C(61694);
		}
	}
}
