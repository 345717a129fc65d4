using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace dratenix.Dsl
{
	#region PersistentObjectModel

	/// <summary>
	/// DomainClass PersistentObjectModel.
	/// </summary>
	public partial class PersistentObjectModel : NamedElement
	{
		#region ValidateModelRelationEndNamesUnique helper

		/// <summary>
		/// Depth-first walk over containment targets and, for a PersistentObject, its subclasses,
		/// so a subclass counts as reachable whenever its superclass is. The visited list keeps
		/// cycles from recursing forever.
		/// </summary>
		private void EnumerateContainedChilds(PersistentObjectBase theObject, List<PersistentObjectBase> theVisitedObjects)
		{
			theVisitedObjects.Add(theObject);
			foreach (PersistentObjectBase each in theObject.ContainedTargets)
			{
				if (!theVisitedObjects.Contains(each))
				{
					theVisitedObjects.Add(each);
					this.EnumerateContainedChilds(each, theVisitedObjects);
				}
			}
			// Include all classes derived indirectly by generalization.
			if (theObject is PersistentObject)
			{
				foreach (PersistentObjectBase each in Generalization.GetSubclasses(theObject as PersistentObject))
				{
					if (!theVisitedObjects.Contains(each))
					{
						theVisitedObjects.Add(each);
						this.EnumerateContainedChilds(each, theVisitedObjects);
					}
				}
			}
		}

		/// <summary>
		/// Adds at most the one direct superclass; a null input, no superclass or one already
		/// listed adds nothing.
		/// </summary>
		static void EnumerateDirectSuperClasses(PersistentObject theObject, List<PersistentObjectBase> theVisitedObjects)
		{
			if (null != theObject)
			{
				PersistentObject superClass = Generalization.GetSuperclass(theObject);
				if (!theVisitedObjects.Contains(superClass))
				{
					if (null != superClass)
					{
						if (!theVisitedObjects.Contains(superClass))
						{
							theVisitedObjects.Add(superClass);
						}
					}
				}
			}
		}

		#endregion


		#region ValidateTypesMainContainmentReachable

		/// <summary>
		/// Validation: Validate Each Type Is Reachable From Root Object
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateEachTypeIsReachableFromRootObject(ValidationContext context)
		{
			// Without a root nothing is reachable, so one error replaces the per-type errors.
			if (null == this.PersistentRootObject)
			{
				string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "There is no PersistentRootObject defined in the model. Please drag a PersistentRootObject Shape from the toolbox and attach other classses via containment relationships to it.");
				context.LogError(error, "ClassDiagramError 01", new ModelElement[] { /* Set of related model elements */ });
			}
			else
			{
				List<PersistentObjectBase> visitedItems = new List<PersistentObjectBase>();
				// Everything reached from the root by containment or generalization counts as
				// reachable; each other type gets its own error.
				EnumerateContainedChilds(this.PersistentRootObject, visitedItems);

				foreach (PersistentObjectBase p in this.PersistentObjects)
				{
					if (!visitedItems.Contains(p))
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "The class '{0}' is not reachable via containment relationships via the PersistentRootObject.", p.Name);
						context.LogError(error, "ClassDiagramError 01", new ModelElement[] { p });
					}
				}
			}
		}
		#endregion

		#region ValidateObjectNamePropertyTypeString

		/// <summary>
		/// Validation: At most one property per type is tagged as object name, and it is of type string
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateUniquePropertyNamesAndOnlyOneObjectName(ValidationContext context)
		{
			foreach (PersistentObjectBase eachType in PersistentObjects)
			{
				doValidateUniquePropertyNamesAndOnlyOneObjectName(context, eachType);
			}
			// Also valdidate the root element
			if (null != this.PersistentRootObject) doValidateUniquePropertyNamesAndOnlyOneObjectName(context, this.PersistentRootObject);
		}

		private void doValidateUniquePropertyNamesAndOnlyOneObjectName(ValidationContext context, PersistentObjectBase theObject)
		{
			// After the first tagged property, every further one logs its own error. The string
			// check applies to each tagged property, the first included.
			bool objectNameFound = false;
			foreach (Property each in theObject.Properties)
			{
				// Check for exactly one object name
				if (each.ObjectName)
				{
					if (objectNameFound == false)
					{
						objectNameFound = true;
					}
					else
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "More than one property tagged as 'Objectname' in class '{0}'.", theObject.Name);
						context.LogError(error, "ClassDiagramError 01", new ModelElement[] /* related Elements */ { theObject });
					}

					// Check that the object name is of type string
					if (each.Type != SupportedType.String)
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "The property '{0}' in class '{1}' is tagged as 'Objectname' but is not of type string.", each.Name, theObject.Name);
						context.LogError(error, "ClassDiagramError 01", new ModelElement[] /* related Elements */ { theObject, each });
					}
				}
			}
		}
		#endregion

		#region ValidateContainment Source Multiplicity

		/// <summary>
		/// Validation: Validate ValidateContainment Source Multiplicity
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateContainmentsMultiplicity(ValidationContext context)
		{
			foreach (PersistentObjectBase each in PersistentObjects)
			{
				// All containment relations need to have a sourceMultiplicity of one
				foreach (PersistentRelation eachRelation in PersistentRelation.GetLinksToTargets(each))
				{
					if (eachRelation is Containment && eachRelation.SourceMultiplicity == Multiplicity.ZeroMany)
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "The containment relationship '{0}' must have source mulitplicity of 'One'", eachRelation.Name);
						context.LogError(error, "ClassDiagramError 01", new ModelElement[] { eachRelation });
					}
				}
				foreach (PersistentRelation eachRelation in PersistentRelation.GetLinksToSources(each))
				{
					if (eachRelation is Containment && eachRelation.SourceMultiplicity == Multiplicity.ZeroMany)
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "The containment relationship '{0}' must have source mulitplicity of 'One'", eachRelation.Name);
						context.LogError(error, "ClassDiagramError 01", new ModelElement[] { eachRelation });
					}
				}
			}
			if (null != this.PersistentRootObject)
			{
				foreach (PersistentRelation eachRelation in PersistentRelation.GetLinksToTargets(this.PersistentRootObject))
				{
					if (eachRelation is Containment && eachRelation.SourceMultiplicity == Multiplicity.ZeroMany)
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "The containment relationship '{0}' must have source mulitplicity of 'One'", eachRelation.Name);
						context.LogError(error, "ClassDiagramError 01", new ModelElement[] { eachRelation });
					}
				}
				foreach (PersistentRelation eachRelation in PersistentRelation.GetLinksToSources(this.PersistentRootObject))
				{
					if (eachRelation is Containment && eachRelation.SourceMultiplicity == Multiplicity.ZeroMany)
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "The containment relationship '{0}' must have source mulitplicity of 'One'", eachRelation.Name);
						context.LogError(error, "ClassDiagramError 01", new ModelElement[] { eachRelation });
					}
				}
			}
		}
		#endregion

		#region ValidateModelRelationNamesUnique

		/// <summary>
		/// Shared helper method.
		/// Validatates from the given model elemente to leaf targets aka aggregated targets.
		/// Persits the tracked relations in the inout map to be used with later calls.
		/// </summary>
		public static void doValidateRelationNamesUnique(ValidationContext context, PersistentObjectBase theType, Dictionary<string, PersistentRelation> inoutMaps)
		{
			PersistentRelation theValue = null;
			// Relations
			foreach (PersistentRelation each in PersistentRelation.GetLinksToTargets(theType))
			{
				// The map is shared by all types, and a relation is met once from its source and
				// once from its target, so finding the same instance again is no clash. Only a
				// different relation with the same name is logged. With a null context names are
				// only recorded.
				if (inoutMaps.TryGetValue(each.Name, out theValue))
				{
					// Finding the same relation as last time is okay. This can happen because we use a
					// common Dictionary to track multiple types
					if (theValue != each)
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.DupllicateRelationNameError, each.Name);
						if (null != context)
						{
							context.LogError(error, "ClassDiagramError 01", new ModelElement[] { each });
						}
					}
				}
				else
				{
					inoutMaps[each.Name] = each;
				}
			}
			foreach (PersistentRelation each in PersistentRelation.GetLinksToSources(theType))
			{
				if (inoutMaps.TryGetValue(each.Name, out theValue))
				{
					// Finding the same relation as last time is okay. This can happen because we use a
					// common Dictionary to track multiple types
					if (theValue != each)
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.DupllicateRelationNameError, each.Name);
						if (null != context)
						{
							context.LogError(error, "ClassDiagramError 01", new ModelElement[] { each });
						}
					}
				}
				else
				{
					inoutMaps[each.Name] = each;
				}
			}
		}

		/// <summary>
		/// Validation: Validate All Relation Names are unique. There is always the same relation twice in this list. 
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateRelationNamesUnique(ValidationContext context)
		{
			// One map for the whole model, so relation names must be unique across all types, not
			// per type.
			Dictionary<string, PersistentRelation> nameMaps = new Dictionary<string, PersistentRelation>();
			foreach (PersistentObjectBase eachType in PersistentObjects)
			{
				doValidateRelationNamesUnique(context, eachType, nameMaps);
			}
			// Also valdidate the root element
			if (null != this.PersistentRootObject) doValidateRelationNamesUnique(context, this.PersistentRootObject, nameMaps);
		}
		#endregion

		#region ValidateModelRelationEndNamesUnique

		/// <summary>
		/// Validation. All Relation EndNames are unique
		/// EndNames must be unique per type.
		/// EndNames are either:
		///		- a target relation
		///		- a source relation
		///		- a property
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		public void ValidateRelationEndNamesUnique(ValidationContext context)
		{
			foreach (PersistentObjectBase eachType in PersistentObjects)
			{
				// A fresh map per type: end names only need to be unique within one type together
				// with the ends it inherits.
				Dictionary<string, PersistentRelation> nameMaps = new Dictionary<string, PersistentRelation>();
				doValidateRelEndNamesUnique(context, eachType, nameMaps);
			}
			// Also valdidate the root element
			if (null != this.PersistentRootObject)
			{
				Dictionary<string, PersistentRelation> nameMaps = new Dictionary<string, PersistentRelation>();
				doValidateRelEndNamesUnique(context, this.PersistentRootObject, nameMaps);
			}
		}

		/// <summary>
		/// Shared helper method.
		/// Validatates from the given model elemente to leaf targets aka aggregated targets.
		/// Persits the tracked relations in the inout map to be used with later calls.
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		public static void doValidateRelEndNamesUnique(ValidationContext context, PersistentObjectBase eachType, Dictionary<string, PersistentRelation> inoutMaps, List<PersistentObjectBase> subclasses = null)
		{
			// Conditionally ignore the superclass if not inherited from
			List<PersistentObjectBase> dependencies = new List<PersistentObjectBase>();
			// Only the direct superclass is collected here; the recursive call below collects the
			// next one up, so the whole chain is walked. Inherited names are entered with a null
			// context and never reported here, so only clashes between this type's own names and
			// inherited ones are logged against it.
			EnumerateDirectSuperClasses(eachType as PersistentObject, dependencies);

			if (eachType is PersistentObject)
			{
				foreach (PersistentObject superClass in dependencies)
				{
					// A superclass already on the current chain is skipped, which ends the
					// recursion when generalizations form a cycle.
					if (superClass != eachType && (subclasses == null || !subclasses.Contains(superClass)))
					{
						// The path list is copied and extended with this type, so each branch of
						// the walk up the hierarchy carries its own chain and sibling calls never
						// see each other's entries.
						doValidateRelEndNamesUnique(null, superClass, inoutMaps, new List<PersistentObjectBase>(subclasses ?? new List<PersistentObjectBase>()) { eachType });
					}
				}
			}
			PersistentRelation theValue = null;
			{
				// Properties
				foreach (Property each in eachType.Properties)
				{
					if (inoutMaps.TryGetValue(each.Name, out theValue))
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.DuplicateRoleEndNameError, each.Name, eachType.Name);
						if (null != context)
						{
							context.LogError(error, "ClassDiagramError 01", new ModelElement[] { eachType });
						}
					}
					else
					{
						// Properties are stored with a null value, so a later clash with a
						// property reports only the type, while a clash with a relation end also
						// names that relation. Example: property "Owner" on superclass A and
						// target role "Owner" on subclass B give one error related to B alone.
						inoutMaps[each.Name] = null;
					}
				}
				// Source Relations
				foreach (PersistentRelation each in PersistentRelation.GetLinksToSources(eachType))
				{
					if (inoutMaps.TryGetValue(each.SourceRoleName, out theValue))
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.DuplicateRoleEndNameError, each.SourceRoleName, eachType.Name);
						// A null stored value means the earlier name came from a property, so
						// there is no relation to relate the error to.
						if (null != theValue)
						{
							if (null != context)
							{
								context.LogError(error, "ClassDiagramError 01", new ModelElement[] { theValue, eachType });
							}
						}
						else if (null != context)
						{
							context.LogError(error, "ClassDiagramError 01", new ModelElement[] { eachType });
						}
					}
					else
					{
						inoutMaps[each.SourceRoleName] = each;
					}
				}
				// Target Relations
				foreach (PersistentRelation each in PersistentRelation.GetLinksToTargets(eachType))
				{
					if (inoutMaps.TryGetValue(each.TargetRoleName, out theValue))
					{
						string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.DuplicateRoleEndNameError, each.TargetRoleName, eachType.Name);
						if (null != theValue)
						{
							if (null != context)
							{
								context.LogError(error, "ClassDiagramError 01", new ModelElement[] { theValue, eachType });
							}
						}
						else if (null != context)
						{
							context.LogError(error, "ClassDiagramError 01", new ModelElement[] { eachType });
						}
					}
					else
					{
						inoutMaps[each.TargetRoleName] = each;
					}
				}
			}
		}

		#endregion

		#region ValidateTypeUniqueName

		/// <summary>
		/// Validation: Every Type Name is Unique
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateTypeUniqueName(ValidationContext context)
		{
			Dictionary<string, PersistentObjectBase> nameMaps = new Dictionary<string, PersistentObjectBase>();
			if (null != this.PersistentRootObject)
			{
				// The root is entered first, so a persistent object with the root's name is
				// reported with the root as the first related element.
				nameMaps[this.PersistentRootObject.Name] = this.PersistentRootObject;
			}
			foreach (PersistentObjectBase eachType in PersistentObjects)
			{
				PersistentObjectBase theValue = null;
				if (nameMaps.TryGetValue(eachType.Name, out theValue))
				{
					string error = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.DuplicateTypeError, eachType.Name);
					context.LogError(error, "ClassDiagramError 01", new ModelElement[] { theValue, eachType });
				}
				else
				{
					nameMaps[eachType.Name] = eachType;
				}
			}
		}
		#endregion

		#region ValidateMonikerAmbiguity
		/// <summary>
		/// Override for the default ValidateMonikerAmbiguity operation. We expect ambiguity
		/// when multiple versions of a model file are loaded in Team Foundation, as each
		/// version may have model elements with the same ID. Since we are only interested
		/// in the current element tree, we silently ignore the ambiguity
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Menu | ValidationCategories.Load)]
		private void ValidateMonikerAmbiguity(ValidationContext context)
		{
			if (Store.InSerializationTransaction)
			{
				return; // See documentation for TransactionManagerExtension
			}
			IDictionary<Guid, IMonikerResolver> monikerResolvers = dratenixSerializationHelper.Instance.GetMonikerResolvers(this.Store);
			foreach (ModelElement element in Store.ElementDirectory.AllElements)
			{
				// Resolvers are keyed by domain model id; elements whose model has no simple
				// resolver are not checked.
				Guid domainModelId = element.GetDomainClass().DomainModel.Id;
				IMonikerResolver monikerResolver = null;
				if (monikerResolvers.TryGetValue(domainModelId, out monikerResolver) &&
					null != monikerResolver)
				{
					SimpleMonikerResolver simpleMonikerResolver = monikerResolver as SimpleMonikerResolver;
					if (simpleMonikerResolver != null)
					{
						try
						{
							// Registering an element throws AmbiguousMonikerException when its
							// moniker is already taken; the error is logged and the loop goes on
							// with the next element.
							simpleMonikerResolver.ProcessAddedElement(element);
						}
						catch (AmbiguousMonikerException ex)
						{
							context.LogError(string.Format(CultureInfo.CurrentCulture, dratenixDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), ex.Moniker, SerializationUtilities.GetElementName(element), SerializationUtilities.GetElementName(ex.Element)), "AmbiguousMoniker", this, ex.Element);
						}
					}
				}
			}
			// Afterwards every simple resolver is reset and the map emptied, so the monikers
			// registered by this check do not stay behind.
			foreach (IMonikerResolver monikerResolver in monikerResolvers.Values)
			{
				SimpleMonikerResolver simpleMonikerResolver = monikerResolver as SimpleMonikerResolver;
				if (simpleMonikerResolver != null)
				{
					simpleMonikerResolver.Reset();
				}
			}
			monikerResolvers.Clear();
		}
		#endregion

		#region ValidatePersistentObjectModelMultiplicity

		/// <summary>
		/// Makes sure that the complete classdiagram is valid.
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidatePersistentObjectModelMultiplicity(ValidationContext context)
		{
			if (null == this.PersistentRootObject)
			{
				// Logged as DSL0001; the format arguments are the class name, this model's name
				// and the missing role.
				context.LogViolation(ViolationType.Error, string.Format(System.Globalization.CultureInfo.CurrentCulture, dratenixDomainModel.SingletonResourceManager.GetString("MinimumMultiplicityMissingLink"), "PersistentObjectModel", this.Name, "PersistentRootObject"), "DSL0001", this);
			}
		}
		#endregion
	}
	#endregion
}
