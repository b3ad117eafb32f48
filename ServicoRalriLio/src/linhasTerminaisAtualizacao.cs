namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// The changed state of one terminal stop of a schedule: planned and realized times and the status
	/// flags of arrival and departure.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhasTerminaisAtualizacao_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhasTerminaisAtualizacao : RemObjects.SDK.Types.ComplexType
	{
		/// <summary>
		/// This update carries codigoLinhasTabelas and excluidoOperador, which linhasTerminais does
		/// not, and omits the nested itinerary link. Declaration order here is the strict wire
		/// order.
		/// </summary>
		private int __codigo;
		private int __codigoLinhasTabelas;
		/// <summary>
		/// An unset DateTime stays DateTime.MinValue and is written as that value, so an unset time
		/// looks like an explicit minimum.
		/// </summary>
		private System.DateTime __horaPrevistaChegada;
		private System.DateTime __horaPrevistaSaida;
		private System.DateTime __horaRealizadaChegada;
		private System.DateTime __horaRealizadaSaida;
		private bool __excluidoOperador;
		private string __descricaoTerminal;
		private string __identificadorTerminal;
		private int __codigoGrupoEntidade;
		private string __identificadorItinerario;
		private bool __chegadaAdiantada;
		private bool __chegadaAtrasada;
		private bool __saidaAdiantada;
		private bool __saidaAtrasada;
		private bool __ChegadaAnulada;
		private bool __SaidaAnulada;
		private bool __ChegadaSuprimida;
		private bool __SaidaSuprimida;
		private bool __ChegadaQuebraPlanejamento;
		private bool __SaidaQuebraPlanejamento;

		public virtual int codigo
		{
			get
			{
				return __codigo;
			}
			
			set
			{
				__codigo = value;
			}
		}

		public virtual int codigoLinhasTabelas
		{
			get
			{
				return __codigoLinhasTabelas;
			}
			
			set
			{
				__codigoLinhasTabelas = value;
			}
		}

		public virtual System.DateTime horaPrevistaChegada
		{
			get
			{
				return __horaPrevistaChegada;
			}
			
			set
			{
				__horaPrevistaChegada = value;
			}
		}

		public virtual System.DateTime horaPrevistaSaida
		{
			get
			{
				return __horaPrevistaSaida;
			}
			
			set
			{
				__horaPrevistaSaida = value;
			}
		}

		public virtual System.DateTime horaRealizadaChegada
		{
			get
			{
				return __horaRealizadaChegada;
			}
			
			set
			{
				__horaRealizadaChegada = value;
			}
		}

		public virtual System.DateTime horaRealizadaSaida
		{
			get
			{
				return __horaRealizadaSaida;
			}
			
			set
			{
				__horaRealizadaSaida = value;
			}
		}

		public virtual bool excluidoOperador
		{
			get
			{
				return __excluidoOperador;
			}
			
			set
			{
				__excluidoOperador = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string descricaoTerminal
		{
			get
			{
				return __descricaoTerminal;
			}
			
			set
			{
				__descricaoTerminal = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string identificadorTerminal
		{
			get
			{
				return __identificadorTerminal;
			}
			
			set
			{
				__identificadorTerminal = value;
			}
		}

		public virtual int codigoGrupoEntidade
		{
			get
			{
				return __codigoGrupoEntidade;
			}
			
			set
			{
				__codigoGrupoEntidade = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string identificadorItinerario
		{
			get
			{
				return __identificadorItinerario;
			}
			
			set
			{
				__identificadorItinerario = value;
			}
		}

		public virtual bool chegadaAdiantada
		{
			get
			{
				return __chegadaAdiantada;
			}
			
			set
			{
				__chegadaAdiantada = value;
			}
		}

		public virtual bool chegadaAtrasada
		{
			get
			{
				return __chegadaAtrasada;
			}
			
			set
			{
				__chegadaAtrasada = value;
			}
		}

		public virtual bool saidaAdiantada
		{
			get
			{
				return __saidaAdiantada;
			}
			
			set
			{
				__saidaAdiantada = value;
			}
		}

		public virtual bool saidaAtrasada
		{
			get
			{
				return __saidaAtrasada;
			}
			
			set
			{
				__saidaAtrasada = value;
			}
		}

		public virtual bool ChegadaAnulada
		{
			get
			{
				return __ChegadaAnulada;
			}
			
			set
			{
				__ChegadaAnulada = value;
			}
		}

		public virtual bool SaidaAnulada
		{
			get
			{
				return __SaidaAnulada;
			}
			
			set
			{
				__SaidaAnulada = value;
			}
		}

		public virtual bool ChegadaSuprimida
		{
			get
			{
				return __ChegadaSuprimida;
			}
			
			set
			{
				__ChegadaSuprimida = value;
			}
		}

		public virtual bool SaidaSuprimida
		{
			get
			{
				return __SaidaSuprimida;
			}
			
			set
			{
				__SaidaSuprimida = value;
			}
		}

		public virtual bool ChegadaQuebraPlanejamento
		{
			get
			{
				return __ChegadaQuebraPlanejamento;
			}
			
			set
			{
				__ChegadaQuebraPlanejamento = value;
			}
		}

		public virtual bool SaidaQuebraPlanejamento
		{
			get
			{
				return __SaidaQuebraPlanejamento;
			}
			
			set
			{
				__SaidaQuebraPlanejamento = value;
			}
		}

		/// <summary>
		/// Reads must mirror WriteComplex exactly for each RecordStrictOrder value. On a positional
		/// stream, one field out of place shifts every later value into the wrong property.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoLinhasTabelas = aSerializer.ReadInt32("codigoLinhasTabelas");
				horaPrevistaChegada = aSerializer.ReadDateTime("horaPrevistaChegada");
				horaPrevistaSaida = aSerializer.ReadDateTime("horaPrevistaSaida");
				horaRealizadaChegada = aSerializer.ReadDateTime("horaRealizadaChegada");
				horaRealizadaSaida = aSerializer.ReadDateTime("horaRealizadaSaida");
				excluidoOperador = aSerializer.ReadBoolean("excluidoOperador");
				descricaoTerminal = aSerializer.ReadUtf8String("descricaoTerminal");
				identificadorTerminal = aSerializer.ReadUtf8String("identificadorTerminal");
				codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
				identificadorItinerario = aSerializer.ReadUtf8String("identificadorItinerario");
				chegadaAdiantada = aSerializer.ReadBoolean("chegadaAdiantada");
				chegadaAtrasada = aSerializer.ReadBoolean("chegadaAtrasada");
				saidaAdiantada = aSerializer.ReadBoolean("saidaAdiantada");
				saidaAtrasada = aSerializer.ReadBoolean("saidaAtrasada");
				ChegadaAnulada = aSerializer.ReadBoolean("ChegadaAnulada");
				SaidaAnulada = aSerializer.ReadBoolean("SaidaAnulada");
				ChegadaSuprimida = aSerializer.ReadBoolean("ChegadaSuprimida");
				SaidaSuprimida = aSerializer.ReadBoolean("SaidaSuprimida");
				ChegadaQuebraPlanejamento = aSerializer.ReadBoolean("ChegadaQuebraPlanejamento");
				SaidaQuebraPlanejamento = aSerializer.ReadBoolean("SaidaQuebraPlanejamento");
			}
			else
			{
				// This branch sorts the names alphabetically, ignoring case. A field added to the
				// class must be slotted into its sorted place here and in the matching
				// WriteComplex branch.
				chegadaAdiantada = aSerializer.ReadBoolean("chegadaAdiantada");
				ChegadaAnulada = aSerializer.ReadBoolean("ChegadaAnulada");
				chegadaAtrasada = aSerializer.ReadBoolean("chegadaAtrasada");
				ChegadaQuebraPlanejamento = aSerializer.ReadBoolean("ChegadaQuebraPlanejamento");
				ChegadaSuprimida = aSerializer.ReadBoolean("ChegadaSuprimida");
				codigo = aSerializer.ReadInt32("codigo");
				codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
				// codigoLinhasTabelas sorts after codigoGrupoEntidade, since G precedes L. It is
				// not next to codigo as it is in the strict order.
				codigoLinhasTabelas = aSerializer.ReadInt32("codigoLinhasTabelas");
				descricaoTerminal = aSerializer.ReadUtf8String("descricaoTerminal");
				// excluidoOperador sorts between descricaoTerminal and the hora fields, far from
				// its seventh place in the strict order.
				excluidoOperador = aSerializer.ReadBoolean("excluidoOperador");
				horaPrevistaChegada = aSerializer.ReadDateTime("horaPrevistaChegada");
				horaPrevistaSaida = aSerializer.ReadDateTime("horaPrevistaSaida");
				horaRealizadaChegada = aSerializer.ReadDateTime("horaRealizadaChegada");
				horaRealizadaSaida = aSerializer.ReadDateTime("horaRealizadaSaida");
				identificadorItinerario = aSerializer.ReadUtf8String("identificadorItinerario");
				identificadorTerminal = aSerializer.ReadUtf8String("identificadorTerminal");
				saidaAdiantada = aSerializer.ReadBoolean("saidaAdiantada");
				SaidaAnulada = aSerializer.ReadBoolean("SaidaAnulada");
				saidaAtrasada = aSerializer.ReadBoolean("saidaAtrasada");
				SaidaQuebraPlanejamento = aSerializer.ReadBoolean("SaidaQuebraPlanejamento");
				SaidaSuprimida = aSerializer.ReadBoolean("SaidaSuprimida");
			}
		}

		/// <summary>
		/// Each string key is a wire name that peers match on. Renaming a property is harmless, but
		/// editing a key breaks compatibility, even a change of case alone.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoLinhasTabelas", codigoLinhasTabelas);
				aSerializer.WriteDateTime("horaPrevistaChegada", horaPrevistaChegada);
				aSerializer.WriteDateTime("horaPrevistaSaida", horaPrevistaSaida);
				aSerializer.WriteDateTime("horaRealizadaChegada", horaRealizadaChegada);
				aSerializer.WriteDateTime("horaRealizadaSaida", horaRealizadaSaida);
				aSerializer.WriteBoolean("excluidoOperador", excluidoOperador);
				aSerializer.WriteUtf8String("descricaoTerminal", descricaoTerminal);
				aSerializer.WriteUtf8String("identificadorTerminal", identificadorTerminal);
				aSerializer.WriteInt32("codigoGrupoEntidade", codigoGrupoEntidade);
				aSerializer.WriteUtf8String("identificadorItinerario", identificadorItinerario);
				aSerializer.WriteBoolean("chegadaAdiantada", chegadaAdiantada);
				aSerializer.WriteBoolean("chegadaAtrasada", chegadaAtrasada);
				aSerializer.WriteBoolean("saidaAdiantada", saidaAdiantada);
				aSerializer.WriteBoolean("saidaAtrasada", saidaAtrasada);
				aSerializer.WriteBoolean("ChegadaAnulada", ChegadaAnulada);
				aSerializer.WriteBoolean("SaidaAnulada", SaidaAnulada);
				aSerializer.WriteBoolean("ChegadaSuprimida", ChegadaSuprimida);
				aSerializer.WriteBoolean("SaidaSuprimida", SaidaSuprimida);
				aSerializer.WriteBoolean("ChegadaQuebraPlanejamento", ChegadaQuebraPlanejamento);
				aSerializer.WriteBoolean("SaidaQuebraPlanejamento", SaidaQuebraPlanejamento);
			}
			else
			{
				// This is the same sorted sequence as the non-strict read branch, so any change
				// here must be copied there.
				aSerializer.WriteBoolean("chegadaAdiantada", chegadaAdiantada);
				aSerializer.WriteBoolean("ChegadaAnulada", ChegadaAnulada);
				aSerializer.WriteBoolean("chegadaAtrasada", chegadaAtrasada);
				aSerializer.WriteBoolean("ChegadaQuebraPlanejamento", ChegadaQuebraPlanejamento);
				aSerializer.WriteBoolean("ChegadaSuprimida", ChegadaSuprimida);
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoGrupoEntidade", codigoGrupoEntidade);
				aSerializer.WriteInt32("codigoLinhasTabelas", codigoLinhasTabelas);
				aSerializer.WriteUtf8String("descricaoTerminal", descricaoTerminal);
				aSerializer.WriteBoolean("excluidoOperador", excluidoOperador);
				aSerializer.WriteDateTime("horaPrevistaChegada", horaPrevistaChegada);
				aSerializer.WriteDateTime("horaPrevistaSaida", horaPrevistaSaida);
				aSerializer.WriteDateTime("horaRealizadaChegada", horaRealizadaChegada);
				aSerializer.WriteDateTime("horaRealizadaSaida", horaRealizadaSaida);
				aSerializer.WriteUtf8String("identificadorItinerario", identificadorItinerario);
				aSerializer.WriteUtf8String("identificadorTerminal", identificadorTerminal);
				aSerializer.WriteBoolean("saidaAdiantada", saidaAdiantada);
				aSerializer.WriteBoolean("SaidaAnulada", SaidaAnulada);
				aSerializer.WriteBoolean("saidaAtrasada", saidaAtrasada);
				aSerializer.WriteBoolean("SaidaQuebraPlanejamento", SaidaQuebraPlanejamento);
				aSerializer.WriteBoolean("SaidaSuprimida", SaidaSuprimida);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhasTerminaisAtualizacao_Activator : RemObjects.SDK.TypeActivator
	{
		/// <summary>
		/// This supplies the empty instance that the framework fills through ReadComplex.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhasTerminaisAtualizacao();
		}
	}
}
