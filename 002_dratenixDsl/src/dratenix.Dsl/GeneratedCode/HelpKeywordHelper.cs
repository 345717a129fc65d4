/*
 * Maps a model element's domain class id to a fixed F1 help keyword string. A lazily created
 * shared instance builds the table once in its private constructor, and GetHelpKeyword looks up
 * the element's own domain class in that table.
 */
#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region dratenixHelpKeywordHelper

	/// <summary>
	/// Gives the F1 help keyword of a model element, per domain class (the keywords the toolbox items name).
	/// </summary>
	public partial class dratenixHelpKeywordHelper
	{
		private static dratenixHelpKeywordHelper instance;
		private global::System.Collections.Generic.Dictionary<global::System.Guid, string> helpKeywords;

		/// <summary>
		/// Created on the first read of Instance and reused by every later call.
		/// </summary>
		public static dratenixHelpKeywordHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new dratenixHelpKeywordHelper();
				}
				return instance;
			}
		}

		private dratenixHelpKeywordHelper()
		{
			// Keys are domain class ids; Add throws on a duplicate, so each class appears once.
			// Some keywords differ from the class name: Association maps to
			// ConnectAssociationF1Keyword.
			this.helpKeywords = new global::System.Collections.Generic.Dictionary<global::System.Guid, string>();
			this.helpKeywords.Add(global::dratenix.Dsl.PersistentRootObject.DomainClassId, "PersistentRootObjectF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.PersistentObject.DomainClassId, "PersistentObjectF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.Property.DomainClassId, "PropertyF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.Method.DomainClassId, "MethodF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.Association.DomainClassId, "ConnectAssociationF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.Containment.DomainClassId, "ContainmentF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.Generalization.DomainClassId, "GeneralizationF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.Comment.DomainClassId, "CommentF1Keyword");
			this.helpKeywords.Add(global::dratenix.Dsl.CommentsReferencePersistentObjectBases.DomainClassId, "CommentsReferenceTypesF1Keyword");
		}

		/// <summary>
		/// The help keyword of the element's domain class, or null when it has none.
		/// </summary>
		public virtual string GetHelpKeyword(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// A null element throws ArgumentNullException before GetDomainClass is called on it.
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			string keyword;
			// Only the exact domain class id is looked up, with no walk up to base classes, so an
			// element of a class not in the table gets null even if a base class is listed.
			return this.helpKeywords.TryGetValue(element.GetDomainClass().Id, out keyword) ? keyword : null;
		}
	}
	#endregion
}
#pragma warning restore 1591
