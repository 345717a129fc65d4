/*
 * Keeps the property and method compartments of PersistentObjectShape and
 * PersistentRootObjectShape in step with the model. Five rule classes react to a link between a
 * PersistentObjectBase and a Property or Method being added, deleted, re-pointed or reordered, and
 * to a rename of a Property or Method. Each rule's public override passes repaintOnly false to a
 * static overload, which finds the owning PersistentObjectBase through the lookup helpers on
 * CompartmentItemAddRule. UpdateCompartments then either repaints or rebuilds the named
 * compartment on each matching shape. All rules are declared InitiallyDisabled and fire at
 * top-level commit, so they run only once enabled and after the outermost transaction's changes
 * are complete.
 */
namespace dratenix.Dsl
{
	using System;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections;

	/// <summary>
	/// Fires when a PersistentObjectBaseHasMethods or PersistentObjectBaseHasProperties link is
	/// created, so a newly added property or method shows up in its owner's compartment.
	/// </summary>
	[RuleOn(typeof(PersistentObjectBaseHasMethods), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(PersistentObjectBaseHasProperties), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemAddRule : AddRule
	{
		/// <summary>
		/// Associated rule for updating CompartmentItem for shape changes
		/// </summary>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// The rule engine always asks for a full rebuild; the static overload also lets a
			// caller pass true to get only a repaint.
			ElementAdded(e, false);
		}
		/// <summary>
		/// The four checks are independent, not else-if: a properties link passes both the first
		/// and third checks. This refreshes the owner's PersistentObjectShape and
		/// PersistentRootObjectShape compartments in turn, and UpdateCompartments' shape-type
		/// filter decides which shapes act on each call.
		/// </summary>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// A link created and deleted again inside the same top-level transaction is already
			// deleted when this commit-time rule runs, so it is skipped.
			if (e.ModelElement.IsDeleted)
			{
				return;
			}
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasProperties)
			{
				ICollection elements = GetPersistentObjectForPersistentObjectShapePropertiesCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasProperties);
				// The compartment name must equal the CompartmentId of one of the shape's
				// compartment mappings, or UpdateCompartments finds nothing to rebuild.
				UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "PropertiesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasMethods)
			{
				ICollection elements = GetPersistentObjectForPersistentObjectShapeMethodsCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasMethods);
				UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "MethodsCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasProperties)
			{
				ICollection elements = GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasProperties);
				UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "PropertiesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasMethods)
			{
				ICollection elements = GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasMethods);
				UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "MethodsCompartment", repaintOnly);
			}
		}
		/// <summary>
		/// Helpers named FromLastLink start from the link, while the others start from the Property
		/// or Method itself. Every helper returns an empty array when no owner is found and a
		/// one-element array otherwise, so UpdateCompartments loops over at most one element.
		/// </summary>
		internal static ICollection GetPersistentObjectForPersistentObjectShapePropertiesCompartmentFromLastLink(global::dratenix.Dsl.PersistentObjectBaseHasProperties root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				// An empty array rather than null lets the foreach in UpdateCompartments run zero
				// times instead of failing.
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Starts from the Property rather than the link. The change, role-player and position
		/// rules use it because their events carry the item, not the link.
		/// </summary>
		internal static ICollection GetPersistentObjectForPersistentObjectShapePropertiesCompartment(global::dratenix.Dsl.Property root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Same lookup as the properties variant, typed for the methods link.
		/// </summary>
		internal static ICollection GetPersistentObjectForPersistentObjectShapeMethodsCompartmentFromLastLink(global::dratenix.Dsl.PersistentObjectBaseHasMethods root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Owner lookup from a Method, used by the rename, re-point and reorder paths for the
		/// methods compartment.
		/// </summary>
		internal static ICollection GetPersistentObjectForPersistentObjectShapeMethodsCompartment(global::dratenix.Dsl.Method root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Body is identical to the PersistentObject variant. Only the shape type passed alongside
		/// the result makes the call target PersistentRootObjectShape instances.
		/// </summary>
		internal static ICollection GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartmentFromLastLink(global::dratenix.Dsl.PersistentObjectBaseHasProperties root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Owner lookup from a Property, paired with PersistentRootObjectShape by its callers.
		/// </summary>
		internal static ICollection GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartment(global::dratenix.Dsl.Property root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Owner lookup from a methods link, paired with PersistentRootObjectShape by its callers.
		/// </summary>
		internal static ICollection GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartmentFromLastLink(global::dratenix.Dsl.PersistentObjectBaseHasMethods root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Owner lookup from a Method, paired with PersistentRootObjectShape by its callers.
		/// </summary>
		internal static ICollection GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartment(global::dratenix.Dsl.Method root)
		{
			global::dratenix.Dsl.PersistentObjectBase result = root.PersistentObjectBase;
			if (result == null)
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[0];
			}
			else
			{
				return new global::Microsoft.VisualStudio.Modeling.ModelElement[]
				{
					result,
				};
			}
		}
		/// <summary>
		/// Visits every presentation element of each given model element, so an owner drawn on
		/// several diagrams gets each of its shapes updated. For example, an owner with two
		/// PersistentObjectShapes and shapeType PersistentObjectShape has both shapes'
		/// PropertiesCompartment reinitialized.
		/// </summary>
		internal static void UpdateCompartments(IEnumerable elements, Type shapeType, string compartmentName, bool repaintOnly)
		{
			foreach (ModelElement elementFromCollection in elements)
			{
				foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(elementFromCollection))
				{
					CompartmentShape cs = pel as CompartmentShape;
					// IsAssignableFrom also accepts shapes of types derived from shapeType.
					// Presentations that are not compartment shapes, or are of an unrelated shape
					// type, are skipped.
					if ((cs != null) && shapeType.IsAssignableFrom(cs.GetType()))
					{
						if (repaintOnly)
						{
							// Repaint-only mode just invalidates the whole shape and leaves
							// compartment contents as they are.
							cs.Invalidate();
						}
						else
						{
							// Rebuilds only the first mapping whose CompartmentId equals
							// compartmentName. If none matches, the shape is left unchanged.
							foreach (CompartmentMapping compartmentMapping in cs.GetCompartmentMappings())
							{
								if (compartmentMapping.CompartmentId == compartmentName)
								{
									compartmentMapping.InitializeCompartmentShape(cs);
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fires when a properties or methods link is removed, so the removed item disappears from its
	/// owner's compartment.
	/// </summary>
	[RuleOn(typeof(PersistentObjectBaseHasMethods), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(PersistentObjectBaseHasProperties), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		/// <summary>
		/// Associated rule for updating compartment items for shape changes
		/// </summary>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ElementDeleted(e, false);
		}
		/// <summary>
		/// Unlike the add path there is no IsDeleted check, since the link is expected to be
		/// deleted here. The owner is still read from the link, and if none is found the empty
		/// result makes the update do nothing.
		/// </summary>
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// As in the add rule, each link type is handled twice, once per shape type.
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasProperties)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapePropertiesCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasProperties);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "PropertiesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasMethods)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapeMethodsCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasMethods);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "MethodsCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasProperties)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasProperties);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "PropertiesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.PersistentObjectBaseHasMethods)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartmentFromLastLink(e.ModelElement as global::dratenix.Dsl.PersistentObjectBaseHasMethods);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "MethodsCompartment", repaintOnly);
			}
		}
	}

	/// <summary>
	/// Watches the Property and Method elements themselves rather than the links, so edits to an
	/// item's displayed text reach the compartment.
	/// </summary>
	[RuleOn(typeof(global::dratenix.Dsl.Property), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(global::dratenix.Dsl.Method), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// <summary>
		/// Associated rule for updating compartment item for shape changes
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ElementPropertyChanged(e, false);
		}
		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// Only a change to a Property's NameAndType or a Method's Name triggers an update; any
			// other domain property change falls through all four checks and does nothing.
			if (e.ModelElement is global::dratenix.Dsl.Property && e.DomainProperty.Id == global::dratenix.Dsl.Property.NameAndTypeDomainPropertyId)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapePropertiesCompartment(e.ModelElement as global::dratenix.Dsl.Property);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "PropertiesCompartment", repaintOnly);
			}
			// The Method check compares against the NameDomainPropertyId declared on NamedElement.
			if (e.ModelElement is global::dratenix.Dsl.Method && e.DomainProperty.Id == global::dratenix.Dsl.NamedElement.NameDomainPropertyId)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapeMethodsCompartment(e.ModelElement as global::dratenix.Dsl.Method);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "MethodsCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.Property && e.DomainProperty.Id == global::dratenix.Dsl.Property.NameAndTypeDomainPropertyId)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartment(e.ModelElement as global::dratenix.Dsl.Property);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "PropertiesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::dratenix.Dsl.Method && e.DomainProperty.Id == global::dratenix.Dsl.NamedElement.NameDomainPropertyId)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartment(e.ModelElement as global::dratenix.Dsl.Method);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "MethodsCompartment", repaintOnly);
			}
		}
	}

	/// <summary>
	/// Fires when either end of a properties or methods link is re-pointed to a different element.
	/// </summary>
	[RuleOn(typeof(PersistentObjectBaseHasProperties), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(PersistentObjectBaseHasMethods), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// <summary>
		/// Associated rule for updating compartment item for shape changes
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			RolePlayerChanged(e, false);
		}
		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// Matching uses IsAssignableFrom on the relationship's implementation class, so
			// relationships derived from these link types are handled too.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// When the source end changed, the owner is read from the link. Otherwise the
				// target end changed, and the owner is found from the new Property via its own
				// PersistentObjectBase.
				if ((e.DomainRole.IsSource))
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapePropertiesCompartmentFromLastLink(e.ElementLink as global::dratenix.Dsl.PersistentObjectBaseHasProperties);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "PropertiesCompartment", repaintOnly);
				}
				else
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapePropertiesCompartment(e.NewRolePlayer as global::dratenix.Dsl.Property);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "PropertiesCompartment", repaintOnly);
				}
			}
			// Same source/target split for the methods link, feeding the MethodsCompartment.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasMethods).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if ((e.DomainRole.IsSource))
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapeMethodsCompartmentFromLastLink(e.ElementLink as global::dratenix.Dsl.PersistentObjectBaseHasMethods);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "MethodsCompartment", repaintOnly);
				}
				else
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapeMethodsCompartment(e.NewRolePlayer as global::dratenix.Dsl.Method);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "MethodsCompartment", repaintOnly);
				}
			}
			// Repeats the properties handling for PersistentRootObjectShape.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if ((e.DomainRole.IsSource))
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartmentFromLastLink(e.ElementLink as global::dratenix.Dsl.PersistentObjectBaseHasProperties);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "PropertiesCompartment", repaintOnly);
				}
				else
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartment(e.NewRolePlayer as global::dratenix.Dsl.Property);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "PropertiesCompartment", repaintOnly);
				}
			}
			// Repeats the methods handling for PersistentRootObjectShape.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasMethods).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if ((e.DomainRole.IsSource))
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartmentFromLastLink(e.ElementLink as global::dratenix.Dsl.PersistentObjectBaseHasMethods);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "MethodsCompartment", repaintOnly);
				}
				else
				{
					ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartment(e.NewRolePlayer as global::dratenix.Dsl.Method);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "MethodsCompartment", repaintOnly);
				}
			}
		}
	}

	/// <summary>
	/// Fires when an item's position among an owner's links changes, so the compartment order
	/// follows the model order.
	/// </summary>
	[RuleOn(typeof(PersistentObjectBaseHasMethods), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(PersistentObjectBaseHasProperties), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// Associated rule for updating compartment item for shape changes
		/// </summary>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			RolePlayerPositionChanged(e, false);
		}
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// Acts only when the counterpart role is not the source, meaning the moved element is
			// the Property on the target end. The owner is then found from that Property.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass) && !e.CounterpartDomainRole.IsSource)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapePropertiesCompartment(e.CounterpartRolePlayer as global::dratenix.Dsl.Property);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "PropertiesCompartment", repaintOnly);
			}
			// Same test for a reordered Method, rebuilding the MethodsCompartment.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasMethods).IsAssignableFrom(e.DomainRelationship.ImplementationClass) && !e.CounterpartDomainRole.IsSource)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentObjectForPersistentObjectShapeMethodsCompartment(e.CounterpartRolePlayer as global::dratenix.Dsl.Method);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentObjectShape), "MethodsCompartment", repaintOnly);
			}
			// Repeats the properties reorder handling for PersistentRootObjectShape.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass) && !e.CounterpartDomainRole.IsSource)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapePropertiesCompartment(e.CounterpartRolePlayer as global::dratenix.Dsl.Property);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "PropertiesCompartment", repaintOnly);
			}
			// Repeats the methods reorder handling for PersistentRootObjectShape.
			if (typeof(global::dratenix.Dsl.PersistentObjectBaseHasMethods).IsAssignableFrom(e.DomainRelationship.ImplementationClass) && !e.CounterpartDomainRole.IsSource)
			{
				ICollection elements = CompartmentItemAddRule.GetPersistentRootObjectForPersistentRootObjectShapeMethodsCompartment(e.CounterpartRolePlayer as global::dratenix.Dsl.Method);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::dratenix.Dsl.PersistentRootObjectShape), "MethodsCompartment", repaintOnly);
			}
		}
	}
}
