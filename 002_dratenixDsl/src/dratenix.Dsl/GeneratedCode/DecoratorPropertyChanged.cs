/*
 * Refreshes connector text decorators when the role name or multiplicity of a PersistentRelation
 * changes. The rule is initially disabled. For SourceRoleName, SourceMultiplicity,
 * TargetMultiplicity and TargetRoleName it looks up the decorator with that name on both the
 * association connector and the containment connector. It then updates that decorator's host
 * shapes for the changed element, passing Association's or Containment's domain class id. Changes
 * to any other property fall through every check and have no effect.
 */
namespace dratenix.Dsl
{
	/// <summary>
	/// Monitors property changes on PersistentRelation
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::dratenix.Dsl.PersistentRelation), InitiallyDisabled = true)]	// Property rule
	internal sealed class DecoratorPropertyChanged : global::Microsoft.VisualStudio.Modeling.ChangeRule
	{
		/// <summary>
		/// ChangeRule: typeof(PersistentRelation)
		/// </summary>
		/// <param name="e"></param>
		public override void ElementPropertyChanged(global::Microsoft.VisualStudio.Modeling.ElementPropertyChangedEventArgs e)
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator;

			if (null == e)
			{
				throw new global::System.ArgumentNullException("e");
			}

			// Each branch uses the same pattern: the decorator name passed to the lookup is the
			// name of the changed property.
			if (e.DomainProperty.Id == PersistentRelation.SourceRoleNameDomainPropertyId)
			{
				// The lookup may return null when a connector has no decorator of that name, and
				// in that case the connector is skipped.
				decorator = AssociationConnector.FindAssociationConnectorDecorator("SourceRoleName");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Association.DomainClassId);
				}
				decorator = ContainmentConnector.FindContainmentConnectorDecorator("SourceRoleName");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Containment.DomainClassId);
				}
				// One event carries one property, so once it is matched no later check is needed.
				return;
			}
			if (e.DomainProperty.Id == PersistentRelation.SourceMultiplicityDomainPropertyId)
			{
				decorator = AssociationConnector.FindAssociationConnectorDecorator("SourceMultiplicity");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Association.DomainClassId);
				}
				decorator = ContainmentConnector.FindContainmentConnectorDecorator("SourceMultiplicity");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Containment.DomainClassId);
				}
				return;
			}
			if (e.DomainProperty.Id == PersistentRelation.TargetMultiplicityDomainPropertyId)
			{
				decorator = AssociationConnector.FindAssociationConnectorDecorator("TargetMultiplicity");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Association.DomainClassId);
				}
				decorator = ContainmentConnector.FindContainmentConnectorDecorator("TargetMultiplicity");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Containment.DomainClassId);
				}
				return;
			}
			// This is the last property handled, and any other property id leaves the method
			// without doing anything.
			if (e.DomainProperty.Id == PersistentRelation.TargetRoleNameDomainPropertyId)
			{
				decorator = AssociationConnector.FindAssociationConnectorDecorator("TargetRoleName");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Association.DomainClassId);
				}
				decorator = ContainmentConnector.FindContainmentConnectorDecorator("TargetRoleName");
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Containment.DomainClassId);
				}
				return;
			}
		}
	}
}
