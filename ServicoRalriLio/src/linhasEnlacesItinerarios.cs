namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// The itinerary link between two terminals of a line: its length in metres, its bus stops and the
	/// arrival and departure tolerances, all as integers.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhasEnlacesItinerarios_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhasEnlacesItinerarios : RemObjects.SDK.Types.ComplexType
	{
		private int __codigo;
		private int __codigoLinha;
		private int __codigoTerminalInicio;
		private int __codigoTerminalFim;
		private string __identificador;
		private string __descricao;
		/// <summary>
		/// Whole metres as an int, so a fraction of a metre cannot be carried.
		/// </summary>
		private int __distanciaTotalMetros;
		private linhasEnlacesItinerariosPontosOnibus[] __listaLinhasEnlaceViasPontosOnibus;
		/// <summary>
		/// The four tolerances are plain ints with no unit fixed by this type. They pass through
		/// the serializer unchanged.
		/// </summary>
		private int __toleranciaChegadaAdiantada;
		private int __toleranciaChegadaAtrasada;
		private int __toleranciaSaidaAdiantada;
		private int __toleranciaSaidaAtrasada;
		private string __Plataforma;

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

		public virtual int codigoLinha
		{
			get
			{
				return __codigoLinha;
			}
			
			set
			{
				__codigoLinha = value;
			}
		}

		public virtual int codigoTerminalInicio
		{
			get
			{
				return __codigoTerminalInicio;
			}
			
			set
			{
				__codigoTerminalInicio = value;
			}
		}

		public virtual int codigoTerminalFim
		{
			get
			{
				return __codigoTerminalFim;
			}
			
			set
			{
				__codigoTerminalFim = value;
			}
		}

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

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string descricao
		{
			get
			{
				return __descricao;
			}
			
			set
			{
				__descricao = value;
			}
		}

		public virtual int distanciaTotalMetros
		{
			get
			{
				return __distanciaTotalMetros;
			}
			
			set
			{
				__distanciaTotalMetros = value;
			}
		}

		public virtual linhasEnlacesItinerariosPontosOnibus[] listaLinhasEnlaceViasPontosOnibus
		{
			get
			{
				return __listaLinhasEnlaceViasPontosOnibus;
			}
			
			set
			{
				__listaLinhasEnlaceViasPontosOnibus = value;
			}
		}

		public virtual int toleranciaChegadaAdiantada
		{
			get
			{
				return __toleranciaChegadaAdiantada;
			}
			
			set
			{
				__toleranciaChegadaAdiantada = value;
			}
		}

		public virtual int toleranciaChegadaAtrasada
		{
			get
			{
				return __toleranciaChegadaAtrasada;
			}
			
			set
			{
				__toleranciaChegadaAtrasada = value;
			}
		}

		public virtual int toleranciaSaidaAdiantada
		{
			get
			{
				return __toleranciaSaidaAdiantada;
			}
			
			set
			{
				__toleranciaSaidaAdiantada = value;
			}
		}

		public virtual int toleranciaSaidaAtrasada
		{
			get
			{
				return __toleranciaSaidaAtrasada;
			}
			
			set
			{
				__toleranciaSaidaAtrasada = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string Plataforma
		{
			get
			{
				return __Plataforma;
			}
			
			set
			{
				__Plataforma = value;
			}
		}

		/// <summary>
		/// In strict order, codigoTerminalInicio comes before codigoTerminalFim. In name order they
		/// swap, because "Fim" sorts before "Inicio". "Plataforma" lands between
		/// listaLinhasEnlaceViasPontosOnibus and the tolerances because case is ignored. A new
		/// field needs its slot in all four lists.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoLinha = aSerializer.ReadInt32("codigoLinha");
				codigoTerminalInicio = aSerializer.ReadInt32("codigoTerminalInicio");
				codigoTerminalFim = aSerializer.ReadInt32("codigoTerminalFim");
				identificador = aSerializer.ReadUtf8String("identificador");
				descricao = aSerializer.ReadUtf8String("descricao");
				distanciaTotalMetros = aSerializer.ReadInt32("distanciaTotalMetros");
				// Nested array of stops. Each element streams itself, including its own nested
				// entidade.
				listaLinhasEnlaceViasPontosOnibus = (linhasEnlacesItinerariosPontosOnibus[])aSerializer.Read("listaLinhasEnlaceViasPontosOnibus", typeof(linhasEnlacesItinerariosPontosOnibus[]), RemObjects.SDK.StreamingFormat.Default);
				toleranciaChegadaAdiantada = aSerializer.ReadInt32("toleranciaChegadaAdiantada");
				toleranciaChegadaAtrasada = aSerializer.ReadInt32("toleranciaChegadaAtrasada");
				toleranciaSaidaAdiantada = aSerializer.ReadInt32("toleranciaSaidaAdiantada");
				toleranciaSaidaAtrasada = aSerializer.ReadInt32("toleranciaSaidaAtrasada");
				Plataforma = aSerializer.ReadUtf8String("Plataforma");
			}
			else
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoLinha = aSerializer.ReadInt32("codigoLinha");
				codigoTerminalFim = aSerializer.ReadInt32("codigoTerminalFim");
				codigoTerminalInicio = aSerializer.ReadInt32("codigoTerminalInicio");
				descricao = aSerializer.ReadUtf8String("descricao");
				distanciaTotalMetros = aSerializer.ReadInt32("distanciaTotalMetros");
				identificador = aSerializer.ReadUtf8String("identificador");
				listaLinhasEnlaceViasPontosOnibus = (linhasEnlacesItinerariosPontosOnibus[])aSerializer.Read("listaLinhasEnlaceViasPontosOnibus", typeof(linhasEnlacesItinerariosPontosOnibus[]), RemObjects.SDK.StreamingFormat.Default);
				Plataforma = aSerializer.ReadUtf8String("Plataforma");
				toleranciaChegadaAdiantada = aSerializer.ReadInt32("toleranciaChegadaAdiantada");
				toleranciaChegadaAtrasada = aSerializer.ReadInt32("toleranciaChegadaAtrasada");
				toleranciaSaidaAdiantada = aSerializer.ReadInt32("toleranciaSaidaAdiantada");
				toleranciaSaidaAtrasada = aSerializer.ReadInt32("toleranciaSaidaAtrasada");
			}
		}

		/// <summary>
		/// Mirror of ReadComplex. Any change to a branch here needs the same change in the matching
		/// ReadComplex branch.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoLinha", codigoLinha);
				aSerializer.WriteInt32("codigoTerminalInicio", codigoTerminalInicio);
				aSerializer.WriteInt32("codigoTerminalFim", codigoTerminalFim);
				aSerializer.WriteUtf8String("identificador", identificador);
				aSerializer.WriteUtf8String("descricao", descricao);
				aSerializer.WriteInt32("distanciaTotalMetros", distanciaTotalMetros);
				aSerializer.Write("listaLinhasEnlaceViasPontosOnibus", listaLinhasEnlaceViasPontosOnibus, typeof(linhasEnlacesItinerariosPontosOnibus[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteInt32("toleranciaChegadaAdiantada", toleranciaChegadaAdiantada);
				aSerializer.WriteInt32("toleranciaChegadaAtrasada", toleranciaChegadaAtrasada);
				aSerializer.WriteInt32("toleranciaSaidaAdiantada", toleranciaSaidaAdiantada);
				aSerializer.WriteInt32("toleranciaSaidaAtrasada", toleranciaSaidaAtrasada);
				aSerializer.WriteUtf8String("Plataforma", Plataforma);
			}
			else
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoLinha", codigoLinha);
				aSerializer.WriteInt32("codigoTerminalFim", codigoTerminalFim);
				aSerializer.WriteInt32("codigoTerminalInicio", codigoTerminalInicio);
				aSerializer.WriteUtf8String("descricao", descricao);
				aSerializer.WriteInt32("distanciaTotalMetros", distanciaTotalMetros);
				aSerializer.WriteUtf8String("identificador", identificador);
				aSerializer.Write("listaLinhasEnlaceViasPontosOnibus", listaLinhasEnlaceViasPontosOnibus, typeof(linhasEnlacesItinerariosPontosOnibus[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteUtf8String("Plataforma", Plataforma);
				aSerializer.WriteInt32("toleranciaChegadaAdiantada", toleranciaChegadaAdiantada);
				aSerializer.WriteInt32("toleranciaChegadaAtrasada", toleranciaChegadaAtrasada);
				aSerializer.WriteInt32("toleranciaSaidaAdiantada", toleranciaSaidaAdiantada);
				aSerializer.WriteInt32("toleranciaSaidaAtrasada", toleranciaSaidaAtrasada);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhasEnlacesItinerarios_Activator : RemObjects.SDK.TypeActivator
	{
		/// <summary>
		/// Returns an empty instance for the SDK to fill through ReadComplex.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhasEnlacesItinerarios();
		}
	}
}
