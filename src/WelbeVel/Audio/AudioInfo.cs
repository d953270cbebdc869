/*
 * Stores id-tagged clip settings per sound type in an asset and finds all entries with a given id
 * under one type; an attribute alongside carries a Unity AudioType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelbeVel.Audio
{
	public class AudioMenuAttribute : PropertyAttribute
	{
		public readonly UnityEngine.AudioType Soundtype;

		public AudioMenuAttribute(UnityEngine.AudioType soundtype)
		{
			this.Soundtype = soundtype;
		}
	}

	public class AudioInfo : ScriptableObject
	{
		public SoundTypeList[] soundTypeList;

		/// <summary>
		/// Fills an unset list with one entry per SoundType name, giving entry i the enum value i.
		/// </summary>
		private AudioInfo()
		{
			if (this.soundTypeList == null)
			{
				string[] names = Enum.GetNames(typeof(SoundType));
				Array.Resize<SoundTypeList>(ref this.soundTypeList, names.Length);
				for (int i = 0; i < names.Length; i++)
				{
					SoundTypeList soundTypeList = new SoundTypeList();
					soundTypeList.SoundType = (SoundType)i;
					this.soundTypeList[i] = soundTypeList;
				}
			}
		}

		/// <summary>
		/// Returns a fresh list, empty when no entry has this type or its settings are null;
		/// duplicate ids all come back in array order.
		/// </summary>
		public List<SoundIdSettings> GetAudioSettings(string id, SoundType soundType)
		{
			List<SoundIdSettings> list = new List<SoundIdSettings>();
			SoundTypeList soundTypeList = Array.Find<SoundTypeList>(this.soundTypeList, (SoundTypeList s) => s.SoundType == soundType);
			if (soundTypeList == null)
			{
				return list;
			}
			if (soundTypeList.AudioSettings == null)
			{
				return list;
			}
			foreach (SoundIdSettings soundIdSettings in soundTypeList.AudioSettings)
			{
				if (soundIdSettings.id == id)
				{
					list.Add(soundIdSettings);
				}
			}
			return list;
		}
	}
}
