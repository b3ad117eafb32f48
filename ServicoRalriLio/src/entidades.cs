namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// An entity of the bus server (a stop, a terminal) with the values of its fields.
	/// </summary>
	[Remotable(ActivatorClass = typeof(entidades_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class entidades : RemObjects.SDK.Types.ComplexType
	{
		private valoresEntidades[] __valoresEntidade;

		public virtual valoresEntidades[] valoresEntidade
		{
			get
			{
				return __valoresEntidade;
			}
			
			set
			{
				__valoresEntidade = value;
			}
		}

		/// <summary>
		/// Both branches read the single field the same way, so strict order changes nothing yet;
		/// keep the two branches in step if fields are added.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				valoresEntidade = (valoresEntidades[])aSerializer.Read("valoresEntidade", typeof(valoresEntidades[]), RemObjects.SDK.StreamingFormat.Default);
			}
			else
			{
				valoresEntidade = (valoresEntidades[])aSerializer.Read("valoresEntidade", typeof(valoresEntidades[]), RemObjects.SDK.StreamingFormat.Default);
			}
		}

		/// <summary>
		/// The write must mirror ReadComplex field for field, or the peer reads the values into the
		/// wrong places.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.Write("valoresEntidade", valoresEntidade, typeof(valoresEntidades[]), RemObjects.SDK.StreamingFormat.Default);
			}
			else
			{
				aSerializer.Write("valoresEntidade", valoresEntidade, typeof(valoresEntidades[]), RemObjects.SDK.StreamingFormat.Default);
			}
		}
	}

	/// <summary>
	/// The SDK uses this activator to create an empty instance before ReadComplex fills it.
	/// </summary>
	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class entidades_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new entidades();
		}
	}
}
