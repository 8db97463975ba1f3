/*
 * Loads comma-separated name pools for men, for women and a shared special set from an XML text
 * asset. It then builds role names by following a layout of letter codes that DifferentManager
 * supplies. LoadRandomNameData must finish, and its callback must fire, before getRandomName can
 * return anything but an empty string, because the pools stay null until then. A nonzero nameValue
 * makes every pick deterministic, while zero draws from Unity's random generator. CheckName
 * returns its input rebuilt character by character.
 */
using System;
using System.Text;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.login.rolecreate
{
	public class RoleRandomNameMode : BaseMode<RoleRandomNameMode>
	{
		private bool isLoaded;

		private const string RANDOM_NAME_URL = "Xml/RandomName.assetbundle";

		private string[] _specialName;

		private string[] _manSingleName;

		private string[] _manFirstName;

		private string[] _manSecondName;

		private string[] _womanSingleName;

		private string[] _womanFirstName;

		private string[] _womanSecondName;

		private Action handler;

		public RoleRandomNameMode()
		{
		}

		public void LoadRandomNameData(Action handler)
		{
			// Once the data is loaded, the handler runs at once and synchronously. Before that,
			// only the most recent handler is kept, so a second call replaces an earlier pending
			// one.
			if (this.isLoaded)
			{
				if (handler != null)
				{
					handler.Invoke();
				}
				return;
			}
			this.handler = handler;
			AssetManager.Instance.LoadAsset<TextAsset>("Xml/RandomName.assetbundle", new LoadAssetFinish<TextAsset>(this.LoadRandomNameCallback), null, true, true, true);
		}

		private void LoadRandomNameCallback(TextAsset nameText)
		{
			string xmlPell = nameText.ToString();
			object result;
			XMLNode xMLNode = XMLParser.Parse(xmlPell);
			// Each path takes the text of the first matching element. Because the text is split on
			// commas, an element with no commas becomes a one-entry pool.
			result = xMLNode.GetValue("root>0>special>0>_text");
			this._specialName = ((string)result).Split(new char[]
			{
				','
			});
			result = xMLNode.GetValue("root>0>man>0>single>0>_text");
			this._manSingleName = ((string)result).Split(new char[]
			{
				','
			});
			result = xMLNode.GetValue("root>0>man>0>first>0>_text");
			this._manFirstName = ((string)result).Split(new char[]
			{
				','
			});
			result = xMLNode.GetValue("root>0>man>0>second>0>_text");
			this._manSecondName = ((string)result).Split(new char[]
			{
				','
			});
			result = xMLNode.GetValue("root>0>women>0>single>0>_text");
			this._womanSingleName = ((string)result).Split(new char[]
			{
				','
			});
			result = xMLNode.GetValue("root>0>women>0>first>0>_text");
			this._womanFirstName = ((string)result).Split(new char[]
			{
				','
			});
			result = xMLNode.GetValue("root>0>women>0>second>0>_text");
			this._womanSecondName = ((string)result).Split(new char[]
			{
				','
			});
			// This flag is set only after all seven pools are filled, so later LoadRandomNameData
			// calls skip the asset load.
			this.isLoaded = true;
			if (this.handler != null)
			{
				this.handler.Invoke();
			}
		}

		public string getRandomName(int sex, ulong nameValue = 0UL)
		{
			string[] singleNames;
			string[] firstNames;
			string[] secondNames;
			// Sex 2 selects the women pools, and any other value, including 0, uses the men pools.
			if (sex == 2)
			{
				singleNames = this._womanSingleName;
				firstNames = this._womanFirstName;
				secondNames = this._womanSecondName;
			}
			else
			{
				singleNames = this._manSingleName;
				firstNames = this._manFirstName;
				secondNames = this._manSecondName;
			}
			string randomName = string.Empty;
			if (singleNames == null || firstNames == null || secondNames == null)
			{
				return randomName;
			}
			string[][] randomRoleNameLayout = DifferentManager.instance.GetRandomRoleNameLayout();
			if (randomRoleNameLayout == null)
			{
				return randomName;
			}
			int layoutIndex = 0;
			if (nameValue == 0UL)
			{
				layoutIndex = UnityEngine.Random.Range(0, randomRoleNameLayout.Length - 1);
			}
			else
			{
				// This is the deterministic choice: for example, nameValue 7 with 3 layouts picks
				// layout 1.
				layoutIndex = (int)(nameValue % (ulong)((long)randomRoleNameLayout.Length));
			}
			string[] layout = randomRoleNameLayout[layoutIndex];
			if (layout.Length > 4)
			{
				throw new Exception("name layout too long!");
			}
			int nameIndex = 0;
			ulong singleCount = 0UL;
			ulong secondCount = 0UL;
			ulong specialCount = 0UL;
			ulong firstCount = 0UL;
			// The codes map s to single names, d to second names, t to special names, and x to
			// first names followed by the localized separator. Null or unknown codes add nothing.
			for (int i = 0; i < layout.Length; i++)
			{
				string entry = layout[i];
				string letter;
				if ((letter = entry) != null)
				{
					if (!(letter == "s"))
					{
						if (!(letter == "d"))
						{
							if (!(letter == "t"))
							{
								if (!(letter == "x"))
								{
									continue;
								}
								// Per-kind counters shift the index when a code repeats. For
								// example, nameValue 10 with 4 first names and two x codes gives
								// indices 2 and then 3.
								nameIndex = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, firstNames.Length - 1) : ((int)((nameValue + firstCount) % (ulong)firstNames.Length)));
								randomName += firstNames[nameIndex];
								randomName += LanguageManager.GetWord("RoleCreateView.NameSplit");
								firstCount += 1UL;
							}
							else
							{
								// The special pool is shared by both sexes and keeps its own
								// repeat counter.
								nameIndex = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, this._specialName.Length - 1) : ((int)((nameValue + specialCount) % (ulong)this._specialName.Length)));
								randomName += this._specialName[nameIndex];
								specialCount += 1UL;
							}
						}
						else
						{
							nameIndex = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, secondNames.Length - 1) : ((int)((nameValue + secondCount) % (ulong)secondNames.Length)));
							randomName += secondNames[nameIndex];
							secondCount += 1UL;
						}
					}
					else
					{
						nameIndex = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, singleNames.Length - 1) : ((int)((nameValue + singleCount) % (ulong)singleNames.Length)));
						randomName += singleNames[nameIndex];
						singleCount += 1UL;
					}
				}
			}
			// Removes any line breaks that entries carry over from the XML text.
			return randomName.Replace("\n", string.Empty);
		}

		public string CheckName(string name)
		{
			// Null or empty input gives an empty string, and any other input comes back with the
			// same characters in the same order.
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder();
			char[] chars = name.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				stringBuilder.Append(chars[i]);
			}
			return stringBuilder.ToString();
		}
	}
}
