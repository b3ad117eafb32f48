namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// A driver of a schedule, with the planned start and end of the duty.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhasMotorista_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhasMotorista : RemObjects.SDK.Types.ComplexType
	{
		/// <summary>
		/// The StreamAs attribute and the Utf8 read and write calls below both fix these strings to
		/// UTF-8. Keep them in agreement when changing either.
		/// </summary>
		private string __identificador;
		private System.DateTime __entradaPrevista;
		private string __descricaoMotorista;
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
		public virtual string descricaoMotorista
		{
			get
			{
				return __descricaoMotorista;
			}
			
			set
			{
				__descricaoMotorista = value;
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
		/// Fields must be read in the order WriteComplex writes them for the same RecordStrictOrder
		/// value, or values land in the wrong properties.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				identificador = aSerializer.ReadUtf8String("identificador");
				entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
				descricaoMotorista = aSerializer.ReadUtf8String("descricaoMotorista");
				saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
			}
			else
			{
				// Non-strict order is alphabetical, so descricaoMotorista comes first here
				// although it is third in the strict order.
				descricaoMotorista = aSerializer.ReadUtf8String("descricaoMotorista");
				entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
				identificador = aSerializer.ReadUtf8String("identificador");
				saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
			}
		}

		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteUtf8String("identificador", identificador);
				aSerializer.WriteDateTime("entradaPrevista", entradaPrevista);
				aSerializer.WriteUtf8String("descricaoMotorista", descricaoMotorista);
				aSerializer.WriteDateTime("saidaPrevista", saidaPrevista);
			}
			else
			{
				// This must stay the same sequence as the non-strict read branch.
				aSerializer.WriteUtf8String("descricaoMotorista", descricaoMotorista);
				aSerializer.WriteDateTime("entradaPrevista", entradaPrevista);
				aSerializer.WriteUtf8String("identificador", identificador);
				aSerializer.WriteDateTime("saidaPrevista", saidaPrevista);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhasMotorista_Activator : RemObjects.SDK.TypeActivator
	{
		/// <summary>
		/// This gives the framework an empty instance for ReadComplex to fill.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhasMotorista();
		}
	}
}
