/*
 * Implements a diagram connect tool that draws association links between model elements. Before a
 * mouse-down picks a source, GetCursor hit-tests the shape under the pointer and shows a blocked
 * cursor when the tool's single connection type refuses that shape as a source. That type maps
 * compartments and forwarding swimlanes to their parent shape. It then combines the base check
 * with the ConnectAssociation rules: it asks about the source alone while no target exists, and
 * about the source and target pair once one does. CreateConnection repeats the same mapping and
 * leaves link creation to ConnectAssociation.Connect.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using dratenix.Dsl;

#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region AssociationConnectAction

	internal class AssociationConnectAction : ConnectAction
	{
		/// <summary>
		/// Filled lazily by GetConnectionTypes and reused afterwards; it holds exactly one entry.
		/// </summary>
		private ConnectionType[] connectionTypes;

		public AssociationConnectAction(Diagram diagram)
			: base(diagram, true)
		{
		}

		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Show a blocked cursor when the shape under the mouse cannot start a connection
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitTestInfo = new DiagramHitTestInfo(diagramClientView);
				this.Diagram.DoHitTest(mousePosition, hitTestInfo);
				ShapeElement shape = hitTestInfo.HitDiagramItem.Shape;
				// Index 0 is enough because GetConnectionTypes returns a one-element array. The
				// null target makes CanCreateConnection test the hovered shape as a source only.
				ConnectionType connectionType = GetConnectionTypes(shape, null)[0];
				string warningString = string.Empty;
				if (!connectionType.CanCreateConnection(shape, null, ref warningString))
				{
					return Cursors.No;
				}
			}
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}

		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			if (this.connectionTypes == null)
			{
				// Created on the first call, so every later call returns the same array instance.
				this.connectionTypes = new ConnectionType[] { new AssociationConnectionType() };
			}
			return this.connectionTypes;
		}

		#region AssociationConnectionTypeBase

		private class AssociationConnectionTypeBase : ConnectionType
		{
			protected AssociationConnectionTypeBase()
			{
			}

			/// <summary>
			/// Only one level is unwrapped. A compartment always yields its parent, a swimlane
			/// yields its parent only when ForwardDragDropToParent is set, and any other shape is
			/// returned unchanged.
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				// Handle two cases where the shape is a pass through
				// 1) CompartmentShapes and ShapeFields
				if (shape is Compartment)
				{
					return shape.ParentShape;
				}
				// 2) SwimlaneShape
				SwimlaneShape swimlaneShape = shape as SwimlaneShape;
				if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
				{
					return shape.ParentShape;
				}

				return shape;
			}

			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				bool result = true;

				// Capture source
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				// When the shape has no model element, the shape itself, being a ModelElement, is
				// used as the candidate.
				ModelElement sourceElement = (sourceShapeElement.ModelElement != null) ? sourceShapeElement.ModelElement : sourceShapeElement;

				// Capture target (null allowed)
				ModelElement targetElement = null;
				if (targetShapeElement != null)
				{
					targetShapeElement = RemovePassThroughShapes(targetShapeElement);
					targetElement = (targetShapeElement.ModelElement != null) ? targetShapeElement.ModelElement : targetShapeElement;
				}

				if (result)
				{
					// The base check receives the mapped shapes, not the ones that were hit.
					result = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				}

				// Ask the rule whether these are compatible candidate elements
				if (result)
				{
					if (targetShapeElement == null)
					{// Queries for drop
						result = ConnectAssociation.CanAcceptSource(sourceElement);
					}
					else
					{// Queries for new connection
						result = ConnectAssociation.CanAcceptSourceAndTarget(sourceElement, targetElement);
					}
				}
				return result;
			}
			
			/// <summary>
			/// Always accepts, so all filtering happens in CanCreateConnection.
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				return true;
			}
				
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				// Capture source
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}

				// Capture target
				if (targetShapeElement == null)
				{
					throw new ArgumentNullException("targetShapeElement");
				}

				// Both ends are mapped exactly as in CanCreateConnection, so the elements that get
				// connected are the same ones that were approved.
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement sourceElement = (sourceShapeElement.ModelElement != null) ? sourceShapeElement.ModelElement : sourceShapeElement;
				ModelElement targetElement = (targetShapeElement.ModelElement != null) ? targetShapeElement.ModelElement : targetShapeElement;
				ConnectAssociation.Connect(sourceElement, targetElement);
			}
		}

		#endregion

		#region AssociationConnectionType
		/// <summary>
		/// This is the concrete type that GetConnectionTypes instantiates, and it adds nothing to
		/// the base.
		/// </summary>
		private class AssociationConnectionType : AssociationConnectionTypeBase
		{
			public AssociationConnectionType()
			{
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
