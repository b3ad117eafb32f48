namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// The value of one field of an entity, named by the field's code.
	/// </summary>
	[Remotable(ActivatorClass = typeof(valoresEntidades_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class valoresEntidades : RemObjects.SDK.Types.ComplexType
	{
		private string __valor;
		private int __codigoCampo;

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string valor
		{
			get
			{
				return __valor;
			}
			
			set
			{
				__valor = value;
			}
		}

		public virtual int codigoCampo
		{
			get
			{
				return __codigoCampo;
			}
			
			set
			{
				__codigoCampo = value;
			}
		}

		public override void ReadComplex(Serializer aSerializer)
		{
			// Strict order follows declaration (valor, then codigoCampo); the other branch is
			// alphabetical (codigoCampo, then valor). WriteComplex must match each.
			if (aSerializer.RecordStrictOrder)
			{
				valor = aSerializer.ReadUtf8String("valor");
				codigoCampo = aSerializer.ReadInt32("codigoCampo");
			}
			else
			{
				codigoCampo = aSerializer.ReadInt32("codigoCampo");
				valor = aSerializer.ReadUtf8String("valor");
			}
		}

		public override void WriteComplex(Serializer aSerializer)
		{
			// This mirrors ReadComplex; swapping either pair alone misreads both values.
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteUtf8String("valor", valor);
				aSerializer.WriteInt32("codigoCampo", codigoCampo);
			}
			else
			{
				aSerializer.WriteInt32("codigoCampo", codigoCampo);
				aSerializer.WriteUtf8String("valor", valor);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class valoresEntidades_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new valoresEntidades();
		}
	}
}
