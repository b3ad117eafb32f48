namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// A conductor of a schedule, with the planned start and end of the duty.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhasCobradores_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhasCobradores : RemObjects.SDK.Types.ComplexType
	{
		private string __identificador;
		private System.DateTime __entradaPrevista;
		private string __descricaoCobrador;
		private System.DateTime __saidaPrevista;

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string identificador
		{
			get
			{
				return __identificador;
			}
			
			set
			{
				__identificador = value;
			}
		}

		public virtual System.DateTime entradaPrevista
		{
			get
			{
				return __entradaPrevista;
			}
			
			set
			{
				__entradaPrevista = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string descricaoCobrador
		{
			get
			{
				return __descricaoCobrador;
			}
			
			set
			{
				__descricaoCobrador = value;
			}
		}

		public virtual System.DateTime saidaPrevista
		{
			get
			{
				return __saidaPrevista;
			}
			
			set
			{
				__saidaPrevista = value;
			}
		}

		/// <summary>
		/// Strict order is identificador, entradaPrevista, descricaoCobrador, saidaPrevista. Name
		/// order starts with descricaoCobrador instead. Each branch must match its counterpart in
		/// WriteComplex field for field.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				identificador = aSerializer.ReadUtf8String("identificador");
				entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
				descricaoCobrador = aSerializer.ReadUtf8String("descricaoCobrador");
				saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
			}
			else
			{
				descricaoCobrador = aSerializer.ReadUtf8String("descricaoCobrador");
				entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
				identificador = aSerializer.ReadUtf8String("identificador");
				saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
			}
		}

		/// <summary>
		/// Mirror of ReadComplex. Both orders must list the same four fields.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteUtf8String("identificador", identificador);
				aSerializer.WriteDateTime("entradaPrevista", entradaPrevista);
				aSerializer.WriteUtf8String("descricaoCobrador", descricaoCobrador);
				aSerializer.WriteDateTime("saidaPrevista", saidaPrevista);
			}
			else
			{
				aSerializer.WriteUtf8String("descricaoCobrador", descricaoCobrador);
				aSerializer.WriteDateTime("entradaPrevista", entradaPrevista);
				aSerializer.WriteUtf8String("identificador", identificador);
				aSerializer.WriteDateTime("saidaPrevista", saidaPrevista);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhasCobradores_Activator : RemObjects.SDK.TypeActivator
	{
		/// <summary>
		/// Returns an empty instance for the SDK to fill through ReadComplex.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhasCobradores();
		}
	}
}
