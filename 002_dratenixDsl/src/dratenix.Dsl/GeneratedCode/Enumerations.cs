#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region Domain Relationships
	#endregion

	#region Domain Enumerations

	/// <summary>
	/// Dsl Complies with the Cls Standard
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum Multiplicity
	{
		/// <summary>
		/// Zero or Many
		/// <para>Description: Zero or Many</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Multiplicity/ZeroMany.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		ZeroMany,
		/// <summary>
		/// One
		/// <para>Description: One</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Multiplicity/One.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		One,
	}

	/// <summary>
	/// Dsl Complies with the Cls Standard
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum SupportedType
	{
		/// <summary>
		/// Boolean
		/// <para>Description: Boolean True or False</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Boolean.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Boolean = 1,
		/// <summary>
		/// Int16
		/// <para>Description: 16 bit signed short int sql smallint</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Int16.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Int16 = 10,
		/// <summary>
		/// Int32
		/// <para>Description: 32 bit signed int sql int </para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Int32.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Int32 = 9,
		/// <summary>
		/// Char
		/// <para>Description: Character value</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Char.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Char = 4,
		/// <summary>
		/// String
		/// <para>Description: Sql Quoted String up to 8000 Characters</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/String.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		String = 11,
		/// <summary>
		/// Byte
		/// <para>Description: 8bit unsigned tinyint</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Byte.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Byte = 2,
		/// <summary>
		/// Single
		/// <para>Description: 32 Bit Float value with 6 digit precision</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Single.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Single = 8,
		/// <summary>
		/// Double
		/// <para>Description: 64 bit Float value </para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Double.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Double = 7,
		/// <summary>
		/// BLOB
		/// <para>Description: binary byte[] array used to store large objects</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/BLOB.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		BLOB = 3,
		/// <summary>
		/// DateTime
		/// <para>Description: DateTime, no time zone information</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/DateTime.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		DateTime = 5,
		/// <summary>
		/// Decimal
		/// <para>Description: Decimal fixed point decimal with 10 digit precision</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.SupportedType/Decimal.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Decimal = 6,
	}

	/// <summary>
	/// Dsl Complies with the Cls Standard
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum TypeAccessModifier
	{
		/// <summary>
		/// Public
		/// <para>Description: Public</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.TypeAccessModifier/Public.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Public,
		/// <summary>
		/// Private
		/// <para>Description: Private</para>
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.TypeAccessModifier/Private.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Private,
	}
	#endregion
}
#pragma warning restore 1591
