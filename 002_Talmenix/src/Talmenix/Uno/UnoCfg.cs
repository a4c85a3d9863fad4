/*
 * Holds one lazily created configuration instance read from INI text. Outside the editor the
 * constructor picks a loader type found by reflection, asks it for raw text, and parses that into
 * _ini, falling back to an empty IniData when loading yields nothing or parsing throws. RawFile
 * and App read through Ins, so the first access triggers the load. App wraps the "app" section in
 * an AppClass cached on the instance.
 */
using UnityEngine;
using IniParser;
using IniParser.Model;
using System;
using System.Linq;
using IniParser.Parser;

namespace Talmenix.Uno
{
	/// <summary>
	/// Game launch config.
	///
	/// default config is located under directory "Resources/".
	/// </summary>
	public class UnoCfg
	{
		public const string BUILD_EXPORT_PATH = "uno.cfg";

		static UnoCfg _instance;

		public UnoCfg()
		{
			// In the editor nothing is loaded and _ini stays null.
			if (!Application.isEditor)
			{
				var loaderTypes = ReflectionUtil.FindSubTypesInAllAssemblies<IUnoCfgLoader>();
				Type loaderType = null;
				// With two or more loader types, the first not named DefaultUnoCfgLoader wins; for
				// example, the default plus one other picks the other. With one or none, the
				// default is used.
				if (loaderTypes.Count() > 1)
				{
					loaderType = loaderTypes.Where(a => a.Name != nameof(DefaultUnoCfgLoader)).FirstOrDefault();
				}

				if (loaderType == null)
				{
					loaderType = typeof(DefaultUnoCfgLoader);
				}
				var loader = loaderType.Assembly.CreateInstance(loaderType.FullName) as IUnoCfgLoader;
				string iniRawContent = null;
				try
				{
					iniRawContent = loader.Load();
					Debug.Log($"config.ini:\n{iniRawContent}");
				}
				catch(Exception e)
				{
					Debug.LogException(e);
				}
				if (!string.IsNullOrEmpty(iniRawContent))
				{
					try
					{
						var parser = new IniDataParser();
						_ini = parser.Parse(iniRawContent);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						_ini = new IniData();
					}
				}
				else
				{
					_ini = new IniData();
				}
				Debug.Log("sections:" + _ini.Sections.Count);
				if (_ini.Sections[AppClass.SECTION_NAME] != null)
				{
					Debug.Log("entries:" + _ini.Sections[AppClass.SECTION_NAME].Count);
				}
				else
				{
					Debug.Log("no entries");
				}
			}
		}

		public static UnoCfg Ins
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UnoCfg();
				}
				return _instance;
			}
		}

		public static void Reload()
		{
			// A fresh instance also drops the cached AppClass, since _app lives on the instance.
			_instance = new UnoCfg();
		}

		IniData _ini;

		public static IniData RawFile
		{
			get
			{
				return Ins._ini;
			}
		}

		AppClass _app;
		public static AppClass App
		{
			get
			{
				if (Ins._app == null)
				{
					Ins._app = new AppClass(RawFile);
				}
				return Ins._app;
			}
		}

		public class ConfClass
		{
			protected IniData _ini;

			protected readonly string _sectionName;

			public ConfClass(IniData ini,string sectionName)
			{
				_ini = ini;
				_sectionName = sectionName;
			}

			public string this[string key]
			{
				get
				{
					return Raw[key];
				}
			}

			public string GetString(string key)
			{
				return this[key];
			}

			/// <summary>
			/// The Convert calls turn a null value into 0 or false and throw on text they can't
			/// parse; GetFloat reads numbers with the current culture.
			/// </summary>
			public float GetFloat(string key)
			{
				return Convert.ToSingle(this[key]);
			}

			public int GetInt(string key)
			{
				return Convert.ToInt32(this[key]);
			}

			public bool GetBool(string key)
			{
				return Convert.ToBoolean(this[key]);
			}

			public bool Has(string key)
			{
				return Raw[key] != null;
			}

			public KeyDataCollection Raw
			{
				get
				{
					return _ini[_sectionName];
				}
			}
		}

		public class AppClass : ConfClass
		{
			public const string SECTION_NAME = "app";
			public AppClass(IniData ini) : base(ini,SECTION_NAME)
			{
			
			}

			public bool IsForKids()
			{
				return GetBool("for_kids");
			}
		}
	}
}
