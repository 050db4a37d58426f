using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Environment.Utilities
{
	public class RecentFileItem: IEquatable<RecentFileItem>
    {
        public string FileName { get; set; }
		public List<string> FilesPaths { get; set; }


		/// <summary>
		/// Null arguments are replaced with an empty name and a new empty list. A non-null list is
		/// kept by reference, not copied.
		/// </summary>
		public RecentFileItem(string name, List<string> list)
		{
			FileName = name;
            if (FileName == null)
                FileName = string.Empty;
			
            if (list == null)
                FilesPaths = new List<string>();
            else
				FilesPaths = list;

		}

		/// <summary>
		/// Lets a plain file name be used wherever an item is expected, with an empty path list.
		/// </summary>
		public static implicit operator RecentFileItem(string name)
		{
			return new RecentFileItem(name, null);
		}

		/// <summary>
		/// Определяет, равны ли экземпляры типов.
		/// </summary>
		/// <returns>
		/// Значение true, если указанный объект равен текущему; в противном случае — значение false.
		/// </returns>
		/// <param name="other">Объект для сравнения с текущим объектом. </param>
		public bool Equals(RecentFileItem other)
		{
			bool rezult = true;

			if (other.FilesPaths != null && this.FilesPaths != null &&
				other.FilesPaths.Count == this.FilesPaths.Count)
			{
				for (int i = 0; i < other.FilesPaths.Count; i++)
				{
					if (!other.FilesPaths[i].Equals(this.FilesPaths[i]))
						return false;
				}
			}
			else
				return false;

			return rezult;
		}


		/// <summary>
		/// Определяет, равен ли заданный объект данному.
		/// </summary>
		/// <returns>
		/// Значение true, если применяется к типу значения, а  obj  — упакованный экземпляр данного типа, и значения данных равны.
		/// Значение true, если  obj  - это ссылка на этот экземпляр. Значение false в иных случаях.
		/// </returns>
		/// <param name="obj">Другой объект для сравнения. </param>
		public override bool Equals(object obj)
		{
			return (obj is RecentFileItem) && Equals((RecentFileItem)obj);
		}


		public override int GetHashCode()
		{
			// Equals compares only the paths (a collection's name holds the time it was opened), so
			// the name takes no part in the hash either.
			return FilesPaths == null ? 0 : FilesPaths.Count;
		}
	}
}
