namespace dratenix.Dsl
{
	using System;
	using System.Collections.ObjectModel;
	using System.Resources;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Link types use a separate priority from element types. A link's parent can only be found
	/// once shapes exist for both of its ends.
	/// </summary>
	[RuleOn(typeof(PersistentRootObject), FireTime=TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled=true)]
	[RuleOn(typeof(Generalization), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled=true)]
	[RuleOn(typeof(PersistentObject), FireTime=TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled=true)]
	[RuleOn(typeof(Association), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled=true)]
	[RuleOn(typeof(Containment), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled=true)]
	[RuleOn(typeof(CommentsReferencePersistentObjectBases), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled=true)]
	[RuleOn(typeof(Comment), FireTime=TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled=true)]
	internal sealed class FixUpDiagram : FixUpDiagramBase
	{
		/// <summary>
		/// Fix up the diagram when some other parent element is added on the diagram 
		/// </summary>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			ModelElement element = e.ModelElement;
			if (SkipFixup(element))
			{
				return;
			}

			ModelElement parent;
			// The first matching type wins. Elements of any other type get a null parent and no
			// shape.
			if (element is ElementLink)
			{
				parent = GetParentForRelationship(element as ElementLink);
			}
			else if (element is PersistentRootObject)
			{
				parent = GetParentForPersistentRootObject(element as PersistentRootObject);
			}
			else if (element is PersistentObject)
			{
				parent = GetParentForPersistentObject(element as PersistentObject);
			}
			else if (element is Comment)
			{
				parent = GetParentForComment(element as Comment);
			}
			else
			{
				parent = null;
			}

			if (null != parent)
			{
				Diagram.FixUpDiagram(parent, element);
			}
		}
		#region Helpers
		/// <summary>
		/// Find the parent element for this PersistentObject, to use when laying out the PersistentObject for fixup.
		/// </summary>
		public static PersistentObjectModel GetParentForPersistentObject(PersistentObject root)
		{

			PersistentObjectModel parent = root.PersistentObjectModel;
			if (parent == null)
			{
				return null;
			}
			return parent;
		}

		/// <summary>
		/// Find the parent element for this Comment, to use when laying out the Comment for fixup.
		/// </summary>
		public static PersistentObjectModel GetParentForComment(Comment root)
		{

			PersistentObjectModel parent = root.PersistentObjectModel;
			if (parent == null)
			{
				return null;
			}
			return parent;
		}

		/// <summary>
		/// Find the parent element for this PersistentRootObject, to use when laying out the PersistentRootObject for fixup.
		/// </summary>
		public static PersistentObjectModel GetParentForPersistentRootObject(PersistentRootObject root)
		{

			PersistentObjectModel parent = root.PersistentObjectModel;
			if (parent == null)
			{
				return null;
			}
			return parent;
		}
		/// <summary>
		/// Given an ElementLink that represents a relationship, find an appropriate parent
		/// element on the diagram that can be used as the layout's parent element.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.ModelElement GetParentForRelationship(global::Microsoft.VisualStudio.Modeling.ElementLink elementLink)
		{
			ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
			// Only links with exactly two role players are placed.
			if (2 == linkedElements.Count)
			{
				ShapeElement sourceShape = linkedElements[0] as ShapeElement;		
			    ShapeElement targetShape = linkedElements[1] as ShapeElement;

				// A role player that is a model element rather than a shape takes its first
				// ShapeElement presentation. If it is shown in several views, the first one listed
				// wins.
				if (sourceShape == null)
				{
					// The role player may not be a shape itself, look for one of its shapes then
					foreach (PresentationElement pe in PresentationViewsSubject.GetPresentation(linkedElements[0]))
					{
						ShapeElement shape = pe as ShapeElement;
						if (shape != null)
						{
							sourceShape = shape;
							break;
						}
					}
				}

				if (targetShape == null)
				{
					foreach (PresentationElement pe in PresentationViewsSubject.GetPresentation(linkedElements[1]))
					{
						ShapeElement shape = pe as ShapeElement;
						if (shape != null)
						{
							targetShape = shape;
							break;
						}
					}
				}

				// If either end has no shape yet, no parent is returned and no connector is
				// created.
				if (sourceShape == null || targetShape == null)
				{
					return null;
				}

				// Find the closest common ancestor of both shapes
				ShapeElement parentShape = sourceShape.ParentShape;
				ShapeElement otherParentShape = targetShape.ParentShape;
				// Nearest common ancestor: each ancestor of the source's parent is checked against
				// the whole parent chain of the target. Example: source inside swimlane S on
				// diagram D, target placed directly on D. S is not in the chain {D}, so the walk
				// moves up to D, which matches.
				while (parentShape != otherParentShape && parentShape != null)
				{
					ShapeElement ancestor = otherParentShape;
					while (ancestor != parentShape && ancestor != null)
					{
						ancestor = ancestor.ParentShape;
					}
					if (ancestor == parentShape)
					{
						break;
					}
					parentShape = parentShape.ParentShape;
				}

				// Walk up to the enclosing diagram or swimlane
				while (parentShape != null && !(parentShape is Diagram || parentShape is SwimlaneShape))
				{
					parentShape = parentShape.ParentShape;
				}
				return parentShape.ModelElement;
			}
			return null;
		}
		#endregion //Helpers
	}
}
