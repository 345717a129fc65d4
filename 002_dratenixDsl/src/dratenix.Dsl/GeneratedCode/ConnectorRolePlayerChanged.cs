/*
 * Keeps connector shapes attached to the right node shapes after the source or target of a
 * Containment, Generalization, Association or CommentsReferencePersistentObjectBases link is
 * changed. The rule fires at top-level commit and is registered initially disabled, so it does
 * nothing until it is enabled on the store. For each binary link shape presenting the changed link
 * on a dratenixDiagram, it asks the diagram which node shapes should be at each end, then either
 * re-points the connector's ends or deletes the connector.
 */
namespace dratenix.Dsl
{
	/// <summary>
	/// Monitors RolePlayer changes on Containment, Generalization, Association, CommentsReferencePersistentObjectBases
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::dratenix.Dsl.Containment), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::dratenix.Dsl.Generalization), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::dratenix.Dsl.Association), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::dratenix.Dsl.CommentsReferencePersistentObjectBases), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	internal sealed class ConnectorRolePlayerChanged : global::Microsoft.VisualStudio.Modeling.RolePlayerChangeRule
	{
		/// <summary>
		/// RolePlayerChangeRule:typeof(Containment), FireTime=TopLevelCommit, Priority=300100;
		/// RolePlayerChangeRule:typeof(Generalization), FireTime=TopLevelCommit, Priority=300100;
		/// RolePlayerChangeRule:typeof(Association), FireTime=TopLevelCommit, Priority=300100;
		/// RolePlayerChangeRule:typeof(CommentsReferencePersistentObjectBases), FireTime=TopLevelCommit, Priority=300100;
		/// </summary>
		/// <param name="e"></param>
		public override void RolePlayerChanged(global::Microsoft.VisualStudio.Modeling.RolePlayerChangedEventArgs e)
		{
			// A null argument is rejected with ArgumentNullException before any shape lookup.
			if (null == e)
			{
				throw new global::System.ArgumentNullException("e");
			}

			//Get the shape for the ElementLink (if it exists)
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject> subjects;
			// A single link can be shown by several presentation elements, for example one per
			// diagram, so each one is checked and fixed on its own.
			subjects = global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject subject in subjects)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape connectorShape = subject.Presentation as global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape;
				if (null != connectorShape)
				{
					// Connectors on diagrams that are not a dratenixDiagram are left alone.
					dratenixDiagram diagram = connectorShape.Diagram as dratenixDiagram;
					if (null != diagram)
					{
						// With no new role player the link cannot be drawn, so its connector is
						// removed instead of being re-routed.
						if (null != e.NewRolePlayer)
						{
							//Move the start and end nodes
							global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape sourceNodeShape;
							global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape targetNodeShape;
							// The diagram works out the node shapes from the link's current role
							// players, so both ends are recomputed even if only one role changed.
							diagram.GetSourceAndTargetForConnector(connectorShape, out sourceNodeShape, out targetNodeShape);
							if (sourceNodeShape != null && targetNodeShape != null)
							{
								// Each end is assigned only when it differs from the current one,
								// so an unchanged end is not set again.
								if (!global::System.Object.Equals(sourceNodeShape, connectorShape.FromShape))
								{
									connectorShape.FromShape = sourceNodeShape;
								}
								if (!global::System.Object.Equals(connectorShape.ToShape, targetNodeShape))
								{
									connectorShape.ToShape = targetNodeShape;
								}
							}
							else
							{
								//Failed to fix
								connectorShape.Delete();
							}
						}
						else
						{
							// Domain modeling errors will delete the connector with the implicit element
							connectorShape.Delete();
						}
					}
				}
			}
		}
	}
}
