using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace MINEVEX.DAL.Storage.Core.Sorting {
	/// <summary>
	/// Представляет ключ сортировки, вида "имя -порядок".
	/// </summary>
	public sealed class SortingKey {
		private readonly string _keyName;
		private readonly ListSortDirection _sortOrder;

		/// <summary>
		/// Инициализирует новый экземпляр класса.
		/// </summary>
		/// <param name="keyName">
		/// Имя ключа сортировки.
		/// </param>
		/// <param name="sortOrder">
		/// Порядок сортировки.
		/// </param>
		/// <exception cref="System.ArgumentException">
		/// Следующие условия – <paramref name="keyName"/> является пустой строкой.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// Следующие условия – <paramref name="keyName"/> == <langword>null</langword>.
		/// </exception>
		public SortingKey(string keyName, ListSortDirection sortOrder) {
			if(keyName == null) throw new ArgumentNullException("keyName");
			if(keyName.Length == 0)
				throw new ArgumentException("The value should not be an empty string.", "keyName");

			_keyName = keyName;
			_sortOrder = sortOrder;
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса из строки формата <format>&lt;ИмяКлюча&gt; [&lt;ПорядокСортировки&gt;]</format>.
		/// </summary>
		/// <param name="sortingKey">
		/// Ключ сортировки.
		/// </param>
		/// <exception cref="System.FormatException">
		/// Следующие условия – <paramref name="sortingKey"/> имеет неправильный формат.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// Следующие условия – <paramref name="sortingKey"/> == <langword>null</langword>.
		/// </exception>
		public SortingKey(string sortingKey) {
			if(sortingKey == null) throw new ArgumentNullException("sortingKey");

			// Parse writes straight into the readonly fields, which C# allows only inside a
			// constructor, so parsing cannot be moved out to a later setup method.
			Parse(sortingKey, out _keyName, out _sortOrder);
		}

		/// <summary>
		/// Получает порядок сортировки.
		/// </summary>
		public ListSortDirection SortOrder {
			get { return _sortOrder; }
		}

		/// <summary>
		/// Получает имя ключа сортировки.
		/// </summary>
		public string KeyName {
			get { return _keyName; }
		}

		/// <summary>
		/// Преобразует объект в его строковое представление.
		/// </summary>
		/// <returns>
		/// Строковое представление объекта.
		/// </returns>
		public override string ToString() {
			// The enum prints by name, so the output is "Name Descending". Parse accepts that
			// spelling case-insensitively, which lets the text convert back to an equal key.
			return String.Format("{0} {1}", KeyName, SortOrder);
		}

		/// <summary>
		/// Конвертирует строку в объект.
		/// </summary>
		/// <param name="sortingKey">
		/// Строка из которой будет инициализирован объект.
		/// </param>
		/// <returns>
		/// Результат конвертации.
		/// </returns>
		/// <exception cref="System.FormatException">
		/// Следующие условия – <paramref name="sortingKey"/> имеет неправильный формат.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// Следующие условия – <paramref name="sortingKey"/> == <langword>null</langword>.
		/// </exception>
		public static implicit operator SortingKey(string sortingKey) {
			// This implicit conversion can throw, with ArgumentNullException for null and
			// FormatException for bad text. An assignment like SortingKey k = "a b c"; therefore
			// fails at run time.
			return new SortingKey(sortingKey);
		}

		/// <summary>
		/// Конвертирует объект в строку.
		/// </summary>
		/// <param name="sortingKey">
		/// Объект, который будет конвертирован.
		/// </param>
		/// <returns>
		/// Результат конвертации.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// Следующие условия – <paramref name="sortingKey"/> == <langword>null</langword>.
		/// </exception>
		public static explicit operator string(SortingKey sortingKey) {
			if(sortingKey == null) throw new ArgumentNullException("sortingKey");

			return sortingKey.ToString();
		}

		private static void Parse(string sortingKey, out string keyName, out ListSortDirection sortOrder) {
			// Trimming first keeps leading or trailing whitespace from producing empty tokens, and
			// any run of spaces or tabs counts as one separator. For example, "  Name \t desc "
			// splits to ["Name", "desc"].
			string[] parsed = Regex.Split(sortingKey.Trim(), @"\s+");
			if(parsed.Length == 0 || parsed[0].Length == 0) {
				throw new FormatException("The value should not be an empty string.");
			} else if(parsed.Length > 2) {
				throw new FormatException("The value has wrong format.");
			}

			keyName = parsed[0];

			if(parsed.Length == 1) {
				// A key without a direction sorts ascending, so "Name" equals "Name asc".
				sortOrder = ListSortDirection.Ascending;
			} else {
				// The invariant culture keeps matching independent of the current culture's casing
				// rules. Any casing of the keywords is accepted, so "DESC" and "Desc" both work.
				switch(parsed[1].ToLowerInvariant()) {
					case "ascending": case "asc":
						sortOrder = ListSortDirection.Ascending;
						break;
					case "descending": case "desc":
						sortOrder = ListSortDirection.Descending;
						break;
					default:
						throw new FormatException("The value has wrong format.");
				}
			}
		}
	}
}
