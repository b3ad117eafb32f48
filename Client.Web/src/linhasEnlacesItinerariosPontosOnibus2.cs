/*
 * Defines a record that a RemObjects SDK serializer can read and write: four integer codes and a
 * sequence number, a nested entidades2, a double percentage and an integer distance in metres.
 * ReadComplex and WriteComplex mirror each other, and each picks its field order from the
 * serializer's RecordStrictOrder flag. In strict order, fields go in declaration order. Otherwise
 * they go in alphabetical order of their names. The activator class lets the SDK create an empty
 * instance of the record.
 */
using System;
using System.Reflection;
using RemObjects.SDK;
using RemObjects.SDK.Types;


namespace Client.Web
{
	/// <summary>
	/// The activator named here is the one declared at the end of this document, and it is what
	/// produces blank instances of this type.
	/// </summary>
	[RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasEnlacesItinerariosPontosOnibus_Activator))]
	[System.Reflection.Obfuscation(Exclude=true)]
	public class linhasEnlacesItinerariosPontosOnibus2 : RemObjects.SDK.Types.ComplexType
	{
		private System.Int32 __codigo;
		private System.Int32 __codigoEnlace;
		private System.Int32 __codigoGrupoEntidade;
		private System.Int32 __sequencia;
		/// <summary>
		/// This is the only reference-typed field, so it is the only one that can be null.
		/// </summary>
		private entidades2 __entidade;
		private System.Double __distanciaPercentual;
		private System.Int32 __distanciaMetros;
	
		public virtual System.Int32 codigo
		{
			get{ return __codigo; }
			set{ __codigo = value; }
		}
	
		public virtual System.Int32 codigoEnlace
		{
			get{ return __codigoEnlace; }
			set{ __codigoEnlace = value; }
		}
	
		public virtual System.Int32 codigoGrupoEntidade
		{
			get{ return __codigoGrupoEntidade; }
			set{ __codigoGrupoEntidade = value; }
		}
	
		public virtual System.Int32 sequencia
		{
			get{ return __sequencia; }
			set{ __sequencia = value; }
		}
	
		public virtual entidades2 entidade
		{
			get{ return __entidade; }
			set{ __entidade = value; }
		}
	
		public virtual System.Double distanciaPercentual
		{
			get{ return __distanciaPercentual; }
			set{ __distanciaPercentual = value; }
		}
	
		public virtual System.Int32 distanciaMetros
		{
			get{ return __distanciaMetros; }
			set{ __distanciaMetros = value; }
		}
	
		
		public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
		{
			// The strict-order sequence must match WriteComplex's strict branch field for field; a
			// new property has to be added at the same position in both methods.
			if(aSerializer.RecordStrictOrder)
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoEnlace = aSerializer.ReadInt32("codigoEnlace");
				codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
				sequencia = aSerializer.ReadInt32("sequencia");
				// entidade may be null on the wire; a null Read result comes back as a null
				// reference.
				entidade = (entidades2)aSerializer.Read("entidade", typeof(entidades2), StreamingFormat.Default);
				distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
				distanciaMetros = aSerializer.ReadInt32("distanciaMetros");
			}
			else
			{
				// Here the fields are read sorted by name, so distanciaMetros comes before
				// distanciaPercentual, and entidade before sequencia; any new field must be
				// slotted in by name in both methods.
				codigo = aSerializer.ReadInt32("codigo");
				codigoEnlace = aSerializer.ReadInt32("codigoEnlace");
				codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
				distanciaMetros = aSerializer.ReadInt32("distanciaMetros");
				distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
				entidade = (entidades2)aSerializer.Read("entidade", typeof(entidades2), StreamingFormat.Default);
				sequencia = aSerializer.ReadInt32("sequencia");
			}
		}
	
		public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
		{
			// Each branch mirrors the matching branch of ReadComplex.
			if(aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoEnlace", codigoEnlace);
				aSerializer.WriteInt32("codigoGrupoEntidade", codigoGrupoEntidade);
				aSerializer.WriteInt32("sequencia", sequencia);
				// The nested object goes through the generic Write with its declared type, unlike
				// the primitive fields.
				aSerializer.Write("entidade", (Object)entidade, typeof(entidades2), StreamingFormat.Default);
				aSerializer.WriteDouble("distanciaPercentual", distanciaPercentual);
				aSerializer.WriteInt32("distanciaMetros", distanciaMetros);
			}
			else
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoEnlace", codigoEnlace);
				aSerializer.WriteInt32("codigoGrupoEntidade", codigoGrupoEntidade);
				aSerializer.WriteInt32("distanciaMetros", distanciaMetros);
				aSerializer.WriteDouble("distanciaPercentual", distanciaPercentual);
				aSerializer.Write("entidade", (Object)entidade, typeof(entidades2), StreamingFormat.Default);
				aSerializer.WriteInt32("sequencia", sequencia);
			}
		}
	}

	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
	[ActivatorAttribute]
	public class linhasEnlacesItinerariosPontosOnibus_Activator : RemObjects.SDK.TypeActivator
	{
		
		/// <summary>
		/// The new object starts with every numeric field at zero and entidade null until values
		/// are set.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhasEnlacesItinerariosPontosOnibus2();
		}
	}
}
