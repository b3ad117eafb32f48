/*
 * Defines linhasEntidades2, a remotable record, and its activator. The record holds four integer
 * codes, three integers prefixed pc, a UTF-8 string pcPossui and one nested entidades2. Sending
 * calls WriteComplex, and receiving calls ReadComplex on the instance the activator returns. The
 * nested entidade is passed to the serializer with its type, so its own ReadComplex and
 * WriteComplex from entidades2 handle its fields. RecordStrictOrder selects declaration order or
 * alphabetical order, and the reader and writer must agree.
 */
using Contexto.Operacao;
using Dominio.Operacao;
using InfraEstrutura.Excecoes;
using InfraEstrutura.Log;
using InfraEstrutura.Resources;
using System.Reflection;
using Extensions;
using RemObjects.SDK;
using RemObjects.DataAbstract;

namespace Client.Web
{
    /// <summary>
    /// The properties store values without checks, so pcLatitude, pcLongitude and pcRaio travel as
    /// whatever integers were set, including 0 on a fresh instance.
    /// </summary>
    [Remotable( ActivatorClass=typeof( linhasEntidades_Activator ) )]
    [Obfuscation( Exclude=true )]
    public class linhasEntidades2 : RemObjects.SDK.Types.ComplexType
    {
        private int __codigo;
        public virtual int codigo
        {
            get { return __codigo; }
            set { __codigo = @value; }
        }

        private int __codigoLinha;
        public virtual int codigoLinha
        {
            get { return __codigoLinha; }
            set { __codigoLinha = @value; }
        }

        private int __codigoEntidadeGrupo;
        public virtual int codigoEntidadeGrupo
        {
            get { return __codigoEntidadeGrupo; }
            set { __codigoEntidadeGrupo = @value; }
        }

        private int __tipo;
        public virtual int tipo
        {
            get { return __tipo; }
            set { __tipo = @value; }
        }

        /// <summary>
        /// A full entidades2 is nested here, so each linhasEntidades2 also carries that record's
        /// two arrays, and its serialized size grows with them.
        /// </summary>
        private entidades2 __entidade;
        public virtual entidades2 entidade
        {
            get { return __entidade; }
            set { __entidade = @value; }
        }

        private int __pcLatitude;
        public virtual int pcLatitude
        {
            get { return __pcLatitude; }
            set { __pcLatitude = @value; }
        }

        private int __pcLongitude;
        public virtual int pcLongitude
        {
            get { return __pcLongitude; }
            set { __pcLongitude = @value; }
        }

        private int __pcRaio;
        public virtual int pcRaio
        {
            get { return __pcRaio; }
            set { __pcRaio = @value; }
        }

        /// <summary>
        /// StreamAs marks pcPossui as UTF-8, which matches the ReadUtf8String and WriteUtf8String
        /// calls used for it below.
        /// </summary>
        private string __pcPossui;
        [StreamAs( StreamingFormat.Utf8String )]
        public virtual string pcPossui
        {
            get { return __pcPossui; }
            set { __pcPossui = @value; }
        }


        public override void ReadComplex( RemObjects.SDK.Serializer aSerializer )
        {
            // Strict order repeats the declaration order, with the nested entidade fifth, between
            // tipo and pcLatitude.
            if( aSerializer.RecordStrictOrder )
            {
                codigo = aSerializer.ReadInt32( "codigo" );
                codigoLinha = aSerializer.ReadInt32( "codigoLinha" );
                codigoEntidadeGrupo = aSerializer.ReadInt32( "codigoEntidadeGrupo" );
                tipo = aSerializer.ReadInt32( "tipo" );
                entidade = (entidades2)aSerializer.Read( "entidade", typeof( entidades2 ), StreamingFormat.Default );
                pcLatitude = aSerializer.ReadInt32( "pcLatitude" );
                pcLongitude = aSerializer.ReadInt32( "pcLongitude" );
                pcRaio = aSerializer.ReadInt32( "pcRaio" );
                pcPossui = aSerializer.ReadUtf8String( "pcPossui" );
            }
            else
            {
                // Alphabetical order puts tipo last and pcPossui before pcRaio, because the names
                // first differ at the letters P and R.
                codigo = aSerializer.ReadInt32( "codigo" );
                codigoEntidadeGrupo = aSerializer.ReadInt32( "codigoEntidadeGrupo" );
                codigoLinha = aSerializer.ReadInt32( "codigoLinha" );
                entidade = (entidades2)aSerializer.Read( "entidade", typeof( entidades2 ), StreamingFormat.Default );
                pcLatitude = aSerializer.ReadInt32( "pcLatitude" );
                pcLongitude = aSerializer.ReadInt32( "pcLongitude" );
                pcPossui = aSerializer.ReadUtf8String( "pcPossui" );
                pcRaio = aSerializer.ReadInt32( "pcRaio" );
                tipo = aSerializer.ReadInt32( "tipo" );

            }
        }
 
        
        /// <summary>
        /// Each branch writes the nine values in exactly the order that the matching ReadComplex
        /// branch reads them. Keep the pairs aligned when a property is added or renamed, because a
        /// rename can also move its alphabetical slot.
        /// </summary>
        public override void WriteComplex( RemObjects.SDK.Serializer aSerializer )
        {
            if( aSerializer.RecordStrictOrder )
            {
                aSerializer.WriteInt32( "codigo", codigo );
                aSerializer.WriteInt32( "codigoLinha", codigoLinha );
                aSerializer.WriteInt32( "codigoEntidadeGrupo", codigoEntidadeGrupo );
                aSerializer.WriteInt32( "tipo", tipo );
                aSerializer.Write( "entidade", entidade, typeof( entidades2 ), StreamingFormat.Default );
                aSerializer.WriteInt32( "pcLatitude", pcLatitude );
                aSerializer.WriteInt32( "pcLongitude", pcLongitude );
                aSerializer.WriteInt32( "pcRaio", pcRaio );
                aSerializer.WriteUtf8String( "pcPossui", pcPossui );
            }
            else
            {
                // With codigo 3, codigoEntidadeGrupo 8 and codigoLinha 12, this branch emits 3, 8,
                // 12, whereas the strict branch emits 3, 12, 8.
                aSerializer.WriteInt32( "codigo", codigo );
                aSerializer.WriteInt32( "codigoEntidadeGrupo", codigoEntidadeGrupo );
                aSerializer.WriteInt32( "codigoLinha", codigoLinha );
                aSerializer.Write( "entidade", entidade, typeof( entidades2 ), StreamingFormat.Default );
                aSerializer.WriteInt32( "pcLatitude", pcLatitude );
                aSerializer.WriteInt32( "pcLongitude", pcLongitude );
                aSerializer.WriteUtf8String( "pcPossui", pcPossui );
                aSerializer.WriteInt32( "pcRaio", pcRaio );
                aSerializer.WriteInt32( "tipo", tipo );
            }
         }
    }

    [ActivatorAttribute,Obfuscation( Exclude=true, ApplyToMembers=false)]
    public class linhasEntidades_Activator : TypeActivator
    {
        /// <summary>
        /// Supplies the blank linhasEntidades2 that ReadComplex then fills.
        /// </summary>
        public override object CreateInstance()
        {
            return new linhasEntidades2();
        }
    }
}
