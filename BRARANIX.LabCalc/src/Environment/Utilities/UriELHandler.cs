/*
 * Handles equation-library URIs whose parts are tagged with ELtagsInXML values, relying on
 * BaseUriHandler for parsing and prefixes. It maps those tags to and from Storage.EquationEntity
 * so callers can ask for an entity type, build child and parent handlers, and find the enclosing
 * URI of a given entity type. Each navigation step returns a new handler instead of changing the
 * current one.
 */
using Equation = BRARANIX.LabCalc.Equation;
using LibLab = BRARANIX.LabCalc.Equation.Library;

namespace BRARANIX.LabCalc.Environment.Utilities
{
	public class UriELHandler : BaseUriHandler<ELtagsInXML>
	{
		
		/// <summary>
		/// A single shared instance built from an empty URI.
		/// </summary>
		public static UriELHandler Empty = new UriELHandler("");

		#region Конструкторы, свойства.
		private UriELHandler () { }

		public UriELHandler(string uri) : base(uri) {}


		public Equation.Library.Storage.EquationEntity ELType
		{
			get { return ToEntity(EntityType); }
		}

		/// <summary>
		/// Any tag other than the four listed maps to Any.
		/// </summary>
		private Equation.Library.Storage.EquationEntity ToEntity(ELtagsInXML source)
		{
			switch (source)
			{
				case ELtagsInXML.Storage: return Equation.Library.Storage.EquationEntity.Storage;
				case ELtagsInXML.sect: return Equation.Library.Storage.EquationEntity.Section;
				case ELtagsInXML.ch: return Equation.Library.Storage.EquationEntity.Channel;
				case ELtagsInXML.cond: return Equation.Library.Storage.EquationEntity.Condition;
				default: return Equation.Library.Storage.EquationEntity.Any;
			}
		}

		/// <summary>
		/// Any and the other unlisted entities map to Storage, so Any does not survive a round trip
		/// through ToEntity.
		/// </summary>
		public static ELtagsInXML ToXMLTag( Equation.Library.Storage.EquationEntity source)
		{
			switch (source)
			{
				case Equation.Library.Storage.EquationEntity.Storage: return ELtagsInXML.Storage;
				case Equation.Library.Storage.EquationEntity.Section: return ELtagsInXML.sect;
				case Equation.Library.Storage.EquationEntity.Channel: return ELtagsInXML.ch;
				case Equation.Library.Storage.EquationEntity.Condition: return ELtagsInXML.cond;
				default: return ELtagsInXML.Storage;
			}
		}

		// На вход всегда строка вида: 
		// [./|/][a/b/...]8262ceeb-7019-42d7-ade0-4c7e7db506eb
		/// <summary>
		/// Созданиие объекта.
		/// </summary>
		/// <param name="uri">Строка URI.</param>
		public static UriELHandler Create(string uri)
		{
			return new UriELHandler(uri);
		}
		#endregion

		

		/// <summary>
		/// Добавляет дочерний элемент к Uri. Uri должен содержать символ '/'. Используется пустой префикс.
		/// </summary>
		/// <param name="name">Имя дочернего элемента.</param>
		public UriELHandler AddChild(string name)
		{
			return new UriELHandler(GetChildUri(name));
		}


		/// <summary>
		/// With a blank parent uri the result is a single part built from Second and name;
		/// otherwise name is appended as a child of the parsed parent.
		/// </summary>
		public UriELHandler CombineWithParentUri(string name, string uri)
		{
			if (string.IsNullOrWhiteSpace(uri))
				return Create(BaseUriHandler<ELtagsInXML>.ConstructPart(Second, name));
			else
			{
				var parent = new UriELHandler(uri);
				return parent.AddChild(name);
			}
		}

		/// <summary>
		/// Конструктор уровня.
		/// </summary>
		public static string ConstructPart(Equation.Library.Storage.EquationEntity currentEntity, string name)
		{
			// The name gets the prefix of the entity's tag, so an unlisted entity is prefixed as
			// Storage.
			return EntityPrefix(ToXMLTag(currentEntity)) + name;
		}

		public Equation.Library.Storage.EquationEntity ChildEquationEntityType()
		{
			return ToEntity(ChildType());
		}

		/// <summary>
		/// Родительский элемент.
		/// </summary>
		public UriELHandler Parent { get { return new UriELHandler(ParentUri); } }

		/// <summary>
		/// Uri объекта указанного типа. Возвращает пустую строку, если сущностей данного типа в URI не содержится.
		/// </summary>
		public override string GetEntityUri(ELtagsInXML targetEntity)
		{
			if (EntityType == targetEntity) return this.ToString();
			var curr = Create(this.ToString());
			// Climbs one parent at a time until the entity type matches; reaching an empty URI
			// first means there is no such ancestor, so the empty string is returned.
			do
			{
				if (curr.IsEmpty) return string.Empty;
				curr = curr.Parent;
			}
			while (curr.EntityType != targetEntity);

			return curr.ToString();
		}
	}
}
