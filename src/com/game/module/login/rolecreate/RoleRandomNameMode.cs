using System;
using System.Text;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.login.rolecreate
{
	/// <summary>
	/// Holds the comma-separated name lists from RandomName and builds names from layouts supplied
	/// by DifferentManager.
	/// </summary>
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

		/// <summary>
		/// When already loaded, the handler runs at once. Otherwise it runs after parsing, and a
		/// second call before then replaces it.
		/// </summary>
		public void LoadRandomNameData(Action handler)
		{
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
			// Set only after every list is assigned, so getRandomName never sees a partial set.
			this.isLoaded = true;
			if (this.handler != null)
			{
				this.handler.Invoke();
			}
		}

		/// <summary>
		/// sex 2 selects the woman lists and any other value the man lists. nameValue 0 picks at
		/// random; any other value gives a repeatable name.
		/// </summary>
		public string getRandomName(int sex, ulong nameValue = 0UL)
		{
			string[] array;
			string[] array2;
			string[] array3;
			if (sex == 2)
			{
				array = this._womanSingleName;
				array2 = this._womanFirstName;
				array3 = this._womanSecondName;
			}
			else
			{
				array = this._manSingleName;
				array2 = this._manFirstName;
				array3 = this._manSecondName;
			}
			string text = string.Empty;
			// The special list is assigned in the same callback, so this check covers it too.
			if (array == null || array2 == null || array3 == null)
			{
				return text;
			}
			string[][] randomRoleNameLayout = DifferentManager.instance.GetRandomRoleNameLayout();
			if (randomRoleNameLayout == null)
			{
				return text;
			}
			int num = 0;
			if (nameValue == 0UL)
			{
				num = UnityEngine.Random.Range(0, randomRoleNameLayout.Length - 1);
			}
			else
			{
				num = (int)(nameValue % (ulong)((long)randomRoleNameLayout.Length));
			}
			string[] array4 = randomRoleNameLayout[num];
			if (array4.Length > 4)
			{
				throw new Exception("name layout too long!");
			}
			int num2 = 0;
			ulong num3 = 0UL;
			ulong num4 = 0UL;
			ulong num5 = 0UL;
			ulong num6 = 0UL;
			string[] array5 = array4;
			// s adds a single name, d a second name, t a special name, and x a first name plus the
			// separator word; other entries add nothing. Each letter has its own counter, so with
			// nameValue 7 and five first names, "x","x" takes entries 2 then 3.
			for (int i = 0; i < array5.Length; i++)
			{
				string text2 = array5[i];
				string a;
				if ((a = text2) != null)
				{
					if (!(a == "s"))
					{
						if (!(a == "d"))
						{
							if (!(a == "t"))
							{
								if (!(a == "x"))
								{
									continue;
								}
								num2 = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, array2.Length - 1) : ((int)((nameValue + num6) % (ulong)array2.Length)));
								text += array2[num2];
								text += LanguageManager.GetWord("RoleCreateView.NameSplit");
								num6 += 1UL;
							}
							else
							{
								num2 = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, this._specialName.Length - 1) : ((int)((nameValue + num5) % (ulong)this._specialName.Length)));
								text += this._specialName[num2];
								num5 += 1UL;
							}
						}
						else
						{
							num2 = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, array3.Length - 1) : ((int)((nameValue + num4) % (ulong)array3.Length)));
							text += array3[num2];
							num4 += 1UL;
						}
					}
					else
					{
						num2 = ((nameValue == 0UL) ? UnityEngine.Random.Range(0, array.Length - 1) : ((int)((nameValue + num3) % (ulong)array.Length)));
						text += array[num2];
						num3 += 1UL;
					}
				}
			}
			// Entries can carry line breaks from the XML text.
			string result = text.Replace("\n", string.Empty);
			return result;
		}

		/// <summary>
		/// Returns the same characters; null or empty input gives an empty string.
		/// </summary>
		public string CheckName(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder();
			char[] array = str.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				stringBuilder.Append(array[i]);
			}
			return stringBuilder.ToString();
		}
	}
}
