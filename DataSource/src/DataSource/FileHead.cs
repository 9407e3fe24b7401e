/*
 * Holds one version number, which goes through the serializer and alone decides DataEquals.
 */
using System;
using Serializer;

namespace DataSource {
	public class FileHead : ISerializeData {
		public int version;

		public void Serialize(ISerializer so) {
			so.Convert(ref version);
		}

		public bool DataEquals(object other) {
			FileHead right = other as FileHead;
			return right.version == version;
		}
	}
}
