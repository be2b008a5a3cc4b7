/*
 * Holds captured photos in memory as byte arrays, grouped by item/batch/serial code, warehouse,
 * bin location and unit of measure, with each group sorted by capture time in ticks.
 * AddImageStream copies a stream into bytes, refuses it above the configured size limit, and adds
 * it to the group for its key, creating the group when needed. Remove drops whole groups for one
 * or several codes, Clear empties everything, and Get returns one group wrapped in a dictionary
 * keyed by a line or entry marker.
 */
using System;
using System.Collections.Generic;

namespace MelneTor.Events
{
	public class ImageCache
	{
		/// <summary>
		/// The ImageCacheKey struct matches by value on all four string fields through default
		/// struct equality.
		/// </summary>
		private Dictionary<ImageCacheKey, SortedList<long, byte[]>> m_timestampImagePairsByItemBatchSerial;

		public ImageCache()
		{
			m_timestampImagePairsByItemBatchSerial = new Dictionary<ImageCacheKey, SortedList<long, byte[]>>();
		}

		/// <summary>
		/// Info: byte[] is used because System.Drawing.Image is not serializeable and image stream is supposed to be serializeable.
		/// </summary>
		public void AddImageStream(System.IO.Stream imageStream, DateTime timestamp, string itemOrBatchOrSerial, string warehouse, string binLocationCode, string uom)
		{
			if (imageStream == null)
			{
				return;
			}

			var key = new ImageCacheKey(itemOrBatchOrSerial, warehouse, binLocationCode, uom);
			byte[] imageByteArray = GetByteArrayFromStream(imageStream);

			// Check photo size
			if (AppLogic.Configuration.AttachmentMaximumFileSize * 1024 * 1024 < imageByteArray.Length)
			{
				AppLogic.ShowErrorMessage($"Photo Size is bigger than {AppLogic.Configuration.AttachmentMaximumFileSize} MB");
				return;
			}

			SortedList<long, byte[]> timestampImagePairs;
			if (!m_timestampImagePairsByItemBatchSerial.TryGetValue(key, out timestampImagePairs))
			{
				timestampImagePairs = new SortedList<long, byte[]>();
				m_timestampImagePairsByItemBatchSerial.Add(key, timestampImagePairs);
				var logMessage = $"ImageCache - ImageCacheKey Added - ImageCacheKey:{key}";
				AppLogic.LogInformation(logMessage);
			}
			
			// SortedList.Add throws if this key already holds a photo with the same tick value, so
			// each timestamp can occur once per key.
			timestampImagePairs.Add(timestamp.Ticks, imageByteArray);
			var logMessageByteArrayAdded = $"ImageCache - ImageByteArray Added with ImageCacheKey:{key} Timestamp:{timestamp.ToString("o")}";
			AppLogic.LogInformation(logMessageByteArrayAdded);
		}

		private static byte[] GetByteArrayFromStream(System.IO.Stream imageStream)
		{
			// The array is sized by the stream's full Length, but reading starts at the current
			// position, so the stream must support Length and be at its start for every byte to be
			// read.
			byte[] imageByteArray = new byte[imageStream.Length];
			for (int i = 0; i < imageStream.Length; i++)
			{
				var readByte = imageStream.ReadByte();
				imageByteArray[i] = (byte)readByte;
			}
			return imageByteArray;
		}

		public void Remove(string itemOrBatchOrSerial, string warehouse, string binLocationCode, string uom)
		{
			var list = new List<string>();
			list.Add(itemOrBatchOrSerial);
			Remove(list, warehouse, binLocationCode, uom);
		}

		/// <summary>
		/// A code that has no cached group is skipped silently; each matching group is dropped with
		/// all its photos.
		/// </summary>
		public void Remove(List<string> itemOrBatchOrSerials, string warehouse, string binLocationCode, string uom)
		{
			foreach (string itemOrBatchOrSerial in itemOrBatchOrSerials)
			{
				ImageCacheKey imageCacheKey =
					new ImageCacheKey(itemOrBatchOrSerial, warehouse, binLocationCode, uom);
				SortedList<long, byte[]> listOfImageAndDate;
				if (m_timestampImagePairsByItemBatchSerial.TryGetValue(imageCacheKey, out listOfImageAndDate))
				{
					m_timestampImagePairsByItemBatchSerial.Remove(imageCacheKey);
					var logMessage = $"ImageCache - ImageCache Entry Removed - ImageCacheKey:{imageCacheKey}";
					AppLogic.LogInformation(logMessage);
				}
			}
		}

		public void Clear()
		{
			m_timestampImagePairsByItemBatchSerial.Clear();
		}

		public Dictionary<string, SortedList<long, byte[]>> Get(string itemOrBatchOrSerial, string lineCode, string entryCode, 
			string warehouse, string binLocationCode, string uom, bool emptyKey)
		{
			var resultDictionary = new Dictionary<string, SortedList<Int64, Byte[]>>();
			ImageCacheKey key =
				new ImageCacheKey(itemOrBatchOrSerial, warehouse, binLocationCode, uom);
			SortedList<long, byte[]> listOfImageAndDate;
			m_timestampImagePairsByItemBatchSerial.TryGetValue(key, out listOfImageAndDate);

			// The key is "#" plus lineCode when a line code is given, otherwise "##" plus
			// entryCode, otherwise empty; e.g. lineCode "3" gives "#3". The value is null when
			// nothing is cached, and emptyKey is not read.
			resultDictionary.Add(!string.IsNullOrEmpty(lineCode)
				? "#" + lineCode
				: (!string.IsNullOrEmpty(entryCode)
					? "##" + entryCode
					: string.Empty),
				listOfImageAndDate);
			return resultDictionary;
		}

		public struct ImageCacheKey
		{
			public string ItemOrBatchOrSerial;
			public string Warehouse;
			public string BinLocationCode;
			public string UoM;

			public ImageCacheKey(string itemOrBatchOrSerial, string warehouse, string binLocationCode, string uom)
			{
				this.ItemOrBatchOrSerial = itemOrBatchOrSerial;
				this.Warehouse = warehouse;
				this.BinLocationCode = binLocationCode;
				this.UoM = uom;
			}

			public override string ToString()
			{
				return $"ItemOrBatchOrSerial:{this.ItemOrBatchOrSerial} Warehouse:{this.Warehouse} BinLocationCode:{this.BinLocationCode} Uom:{this.UoM}";
			}
		}
	}
}
