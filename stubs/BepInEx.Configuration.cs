// Working replacement for BepInEx's config file (BepInEx.Configuration): an INI-style file of
// sections and keys, read and written through the ini-parser package. Values are written and
// read in the invariant culture, so a file reads the same on every machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using IniParser;
using IniParser.Model;

namespace BepInEx.Configuration
{
	public class ConfigFile
	{
		private readonly FileIniDataParser parser = new FileIniDataParser();
		private readonly IniData data;
		private readonly Dictionary<(string, string), object> entries = new Dictionary<(string, string), object>();

		public ConfigFile(string configPath, bool saveOnInit)
		{
			ConfigFilePath = configPath;
			parser.Parser.Configuration.CommentString = "#";
			data = File.Exists(configPath) ? parser.ReadFile(configPath, Encoding.UTF8) : new IniData();
			data.Configuration.CommentString = "#";
			if (saveOnInit)
			{
				Save();
			}
		}

		public string ConfigFilePath { get; }

		/// <summary>
		/// Returns the value saved under the definition's section and key, else the default, which
		/// is then written to the file. Binding the same section and key again returns the same
		/// entry.
		/// </summary>
		public ConfigEntry<T> Bind<T>(ConfigDefinition definition, T defaultValue, ConfigDescription description)
		{
			(string, string) id = (definition.Section, definition.Key);
			if (entries.TryGetValue(id, out object bound))
			{
				return (ConfigEntry<T>)bound;
			}
			if (!data.Sections.ContainsSection(definition.Section))
			{
				data.Sections.AddSection(definition.Section);
			}
			KeyDataCollection section = data[definition.Section];
			string saved = section[definition.Key];
			ConfigEntry<T> entry = new ConfigEntry<T>(saved == null ? defaultValue : (T)Convert.ChangeType(saved, typeof(T), CultureInfo.InvariantCulture));
			entries.Add(id, entry);
			if (saved == null)
			{
				section.AddKey(definition.Key, Convert.ToString(defaultValue, CultureInfo.InvariantCulture));
				if (description.Description.Length > 0)
				{
					section.GetKeyData(definition.Key).Comments.Add(" " + description.Description);
				}
				Save();
			}
			return entry;
		}

		private void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
			parser.WriteFile(ConfigFilePath, data, new UTF8Encoding(false));
		}
	}

	public class ConfigEntry<T>
	{
		internal ConfigEntry(T value)
		{
			Value = value;
		}

		public T Value { get; }
	}

	public class ConfigDefinition
	{
		public ConfigDefinition(string section, string key)
		{
			Section = section;
			Key = key;
		}

		public string Section { get; }

		public string Key { get; }
	}

	public class ConfigDescription
	{
		public ConfigDescription(string description)
		{
			Description = description;
		}

		public string Description { get; }
	}
}
