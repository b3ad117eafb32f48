namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// A position of a schedule's vehicle; latitude and longitude are integers scaled by one million.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhasHistorico_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhasHistorico : RemObjects.SDK.Types.ComplexType
	{
		private System.DateTime __dataHora;
		/// <summary>
		/// Coordinates are whole numbers on the wire. Any fractional position depends on a scale
		/// agreed with the peer.
		/// </summary>
		private int __latitude;
		private int __longitude;
		private int __codigoRegistroTerminal;
		private int __codigoPontoOnibus;
		private double __distanciaPercentual;
		/// <summary>
		/// When unset, this time streams as default(DateTime), just like dataHora.
		/// </summary>
		private System.DateTime __DataHoraPrevisaoChegada;
		private bool __InconformidadePrevisaoChegada;

		public virtual System.DateTime dataHora
		{
			get
			{
				return __dataHora;
			}
			
			set
			{
				__dataHora = value;
			}
		}

		public virtual int latitude
		{
			get
			{
				return __latitude;
			}
			
			set
			{
				__latitude = value;
			}
		}

		public virtual int longitude
		{
			get
			{
				return __longitude;
			}
			
			set
			{
				__longitude = value;
			}
		}

		public virtual int codigoRegistroTerminal
		{
			get
			{
				return __codigoRegistroTerminal;
			}
			
			set
			{
				__codigoRegistroTerminal = value;
			}
		}

		public virtual int codigoPontoOnibus
		{
			get
			{
				return __codigoPontoOnibus;
			}
			
			set
			{
				__codigoPontoOnibus = value;
			}
		}

		public virtual double distanciaPercentual
		{
			get
			{
				return __distanciaPercentual;
			}
			
			set
			{
				__distanciaPercentual = value;
			}
		}

		public virtual System.DateTime DataHoraPrevisaoChegada
		{
			get
			{
				return __DataHoraPrevisaoChegada;
			}
			
			set
			{
				__DataHoraPrevisaoChegada = value;
			}
		}

		public virtual bool InconformidadePrevisaoChegada
		{
			get
			{
				return __InconformidadePrevisaoChegada;
			}
			
			set
			{
				__InconformidadePrevisaoChegada = value;
			}
		}

		/// <summary>
		/// In name order, "DataHoraPrevisaoChegada" follows "dataHora" and
		/// "InconformidadePrevisaoChegada" sits between distanciaPercentual and latitude, because
		/// case is ignored. Each branch must match the matching WriteComplex branch field for
		/// field.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				dataHora = aSerializer.ReadDateTime("dataHora");
				latitude = aSerializer.ReadInt32("latitude");
				longitude = aSerializer.ReadInt32("longitude");
				codigoRegistroTerminal = aSerializer.ReadInt32("codigoRegistroTerminal");
				codigoPontoOnibus = aSerializer.ReadInt32("codigoPontoOnibus");
				distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
				DataHoraPrevisaoChegada = aSerializer.ReadDateTime("DataHoraPrevisaoChegada");
				InconformidadePrevisaoChegada = aSerializer.ReadBoolean("InconformidadePrevisaoChegada");
			}
			else
			{
				codigoPontoOnibus = aSerializer.ReadInt32("codigoPontoOnibus");
				codigoRegistroTerminal = aSerializer.ReadInt32("codigoRegistroTerminal");
				dataHora = aSerializer.ReadDateTime("dataHora");
				DataHoraPrevisaoChegada = aSerializer.ReadDateTime("DataHoraPrevisaoChegada");
				distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
				InconformidadePrevisaoChegada = aSerializer.ReadBoolean("InconformidadePrevisaoChegada");
				latitude = aSerializer.ReadInt32("latitude");
				longitude = aSerializer.ReadInt32("longitude");
			}
		}

		/// <summary>
		/// Mirror of ReadComplex. Any change to one branch needs the same change in its
		/// counterpart.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteDateTime("dataHora", dataHora);
				aSerializer.WriteInt32("latitude", latitude);
				aSerializer.WriteInt32("longitude", longitude);
				aSerializer.WriteInt32("codigoRegistroTerminal", codigoRegistroTerminal);
				aSerializer.WriteInt32("codigoPontoOnibus", codigoPontoOnibus);
				aSerializer.WriteDouble("distanciaPercentual", distanciaPercentual);
				aSerializer.WriteDateTime("DataHoraPrevisaoChegada", DataHoraPrevisaoChegada);
				aSerializer.WriteBoolean("InconformidadePrevisaoChegada", InconformidadePrevisaoChegada);
			}
			else
			{
				aSerializer.WriteInt32("codigoPontoOnibus", codigoPontoOnibus);
				aSerializer.WriteInt32("codigoRegistroTerminal", codigoRegistroTerminal);
				aSerializer.WriteDateTime("dataHora", dataHora);
				aSerializer.WriteDateTime("DataHoraPrevisaoChegada", DataHoraPrevisaoChegada);
				aSerializer.WriteDouble("distanciaPercentual", distanciaPercentual);
				aSerializer.WriteBoolean("InconformidadePrevisaoChegada", InconformidadePrevisaoChegada);
				aSerializer.WriteInt32("latitude", latitude);
				aSerializer.WriteInt32("longitude", longitude);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhasHistorico_Activator : RemObjects.SDK.TypeActivator
	{
		/// <summary>
		/// Returns an empty instance for the SDK to fill through ReadComplex.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhasHistorico();
		}
	}
}
