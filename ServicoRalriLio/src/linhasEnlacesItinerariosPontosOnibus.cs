namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// One bus stop on an itinerary link: the stop's entity and how far along the link it lies.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhasEnlacesItinerariosPontosOnibus_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhasEnlacesItinerariosPontosOnibus : RemObjects.SDK.Types.ComplexType
	{
		private int __codigoGrupoEntidade;
		private entidades __entidade;
		/// <summary>
		/// Two distances travel side by side, one as a double and one as whole metres. Nothing in
		/// this type keeps them consistent with each other.
		/// </summary>
		private double __distanciaPercentual;
		private int __distanciaMetros;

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

		public virtual entidades entidade
		{
			get
			{
				return __entidade;
			}
			
			set
			{
				__entidade = value;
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

		public virtual int distanciaMetros
		{
			get
			{
				return __distanciaMetros;
			}
			
			set
			{
				__distanciaMetros = value;
			}
		}

		/// <summary>
		/// Strict order is codigoGrupoEntidade, entidade, distanciaPercentual, distanciaMetros.
		/// Name order puts distanciaMetros before distanciaPercentual and entidade last.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
				// The cast assumes the stream yields an entidades value at this position.
				entidade = (entidades)aSerializer.Read("entidade", typeof(entidades), RemObjects.SDK.StreamingFormat.Default);
				distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
				distanciaMetros = aSerializer.ReadInt32("distanciaMetros");
			}
			else
			{
				codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
				distanciaMetros = aSerializer.ReadInt32("distanciaMetros");
				distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
				entidade = (entidades)aSerializer.Read("entidade", typeof(entidades), RemObjects.SDK.StreamingFormat.Default);
			}
		}

		/// <summary>
		/// Mirror of ReadComplex. Both orders must list the same four fields.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigoGrupoEntidade", codigoGrupoEntidade);
				aSerializer.Write("entidade", entidade, typeof(entidades), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteDouble("distanciaPercentual", distanciaPercentual);
				aSerializer.WriteInt32("distanciaMetros", distanciaMetros);
			}
			else
			{
				aSerializer.WriteInt32("codigoGrupoEntidade", codigoGrupoEntidade);
				aSerializer.WriteInt32("distanciaMetros", distanciaMetros);
				aSerializer.WriteDouble("distanciaPercentual", distanciaPercentual);
				aSerializer.Write("entidade", entidade, typeof(entidades), RemObjects.SDK.StreamingFormat.Default);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhasEnlacesItinerariosPontosOnibus_Activator : RemObjects.SDK.TypeActivator
	{
		/// <summary>
		/// Returns an empty instance for the SDK to fill through ReadComplex.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhasEnlacesItinerariosPontosOnibus();
		}
	}
}
