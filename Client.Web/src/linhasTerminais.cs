/*
 * Defines linhasTerminais2, the widest remotable record among these, and its activator. It carries
 * three integer codes and four DateTime values, horaPrevista and horaRealizada for both Chegada
 * and Saida. It also carries four UTF-8 strings, a nested entidades2, a nested
 * linhasEnlacesItinerarios2 and eleven booleans, ten of them in chegada and saida pairs.
 * WriteComplex sends all twenty-four values, and ReadComplex rebuilds them on an instance from
 * linhasTerminais_Activator, leaving the two nested records to their own serialization.
 * RecordStrictOrder chooses declaration or alphabetical order, and the read and write branches for
 * the same flag must stay identical.
 */
using System;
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
    /// The setters only store values and never relate one property to another. Each of the eleven
    /// booleans is set, read and written on its own.
    /// </summary>
    [Remotable( ActivatorClass=typeof( linhasTerminais_Activator ) )]
    [Obfuscation( Exclude=true )]
    public class linhasTerminais2 : RemObjects.SDK.Types.ComplexType
    {
        private int __codigo;
        public virtual int codigo
        {
            get { return __codigo; }
            set { __codigo = @value; }
        }

        private int __codigoLinhasTabelas;
        public virtual int codigoLinhasTabelas
        {
            get { return __codigoLinhasTabelas; }
            set { __codigoLinhasTabelas = @value; }
        }

        /// <summary>
        /// The four DateTime values start at DateTime.MinValue, so any time not set or read still
        /// carries that value when the record is written.
        /// </summary>
        private DateTime __horaPrevistaChegada;
        public virtual DateTime horaPrevistaChegada
        {
            get { return __horaPrevistaChegada; }
            set { __horaPrevistaChegada = @value; }
        }

        private DateTime __horaPrevistaSaida;
        public virtual DateTime horaPrevistaSaida
        {
            get { return __horaPrevistaSaida; }
            set { __horaPrevistaSaida = @value; }
        }

        private DateTime __horaRealizadaChegada;
        public virtual DateTime horaRealizadaChegada
        {
            get { return __horaRealizadaChegada; }
            set { __horaRealizadaChegada = @value; }
        }

        private DateTime __horaRealizadaSaida;
        public virtual DateTime horaRealizadaSaida
        {
            get { return __horaRealizadaSaida; }
            set { __horaRealizadaSaida = @value; }
        }

        private bool __excluidoOperador;
        public virtual bool excluidoOperador
        {
            get { return __excluidoOperador; }
            set { __excluidoOperador = @value; }
        }

        private string __descricaoTerminal;
        [StreamAs( StreamingFormat.Utf8String )]
        public virtual string descricaoTerminal
        {
            get { return __descricaoTerminal; }
            set { __descricaoTerminal = @value; }
        }

        private string __identificadorTerminal;
        [StreamAs( StreamingFormat.Utf8String )]
        public virtual string identificadorTerminal
        {
            get { return __identificadorTerminal; }
            set { __identificadorTerminal = @value; }
        }

        /// <summary>
        /// codigoProximoTerminal is a string, unlike the integer codigo, and travels as UTF-8 like
        /// the other three strings marked with StreamAs.
        /// </summary>
        private string __codigoProximoTerminal;
        [StreamAs( StreamingFormat.Utf8String )]
        public virtual string codigoProximoTerminal
        {
            get { return __codigoProximoTerminal; }
            set { __codigoProximoTerminal = @value; }
        }

        /// <summary>
        /// entidade and LinhasEnlacesItinerario are nested records, each passed to the generic Read
        /// and Write with its declared type. A change to their fields therefore changes this
        /// record's stream as well.
        /// </summary>
        private entidades2 __entidade;
        public virtual entidades2 entidade
        {
            get { return __entidade; }
            set { __entidade = @value; }
        }

        private int __codigoGrupoEntidade;
        public virtual int codigoGrupoEntidade
        {
            get { return __codigoGrupoEntidade; }
            set { __codigoGrupoEntidade = @value; }
        }

        private linhasEnlacesItinerarios2 __LinhasEnlacesItinerario;
        public virtual linhasEnlacesItinerarios2 LinhasEnlacesItinerario
        {
            get { return __LinhasEnlacesItinerario; }
            set { __LinhasEnlacesItinerario = @value; }
        }

        private string __identificadorItinerario;
        [StreamAs( StreamingFormat.Utf8String )]
        public virtual string identificadorItinerario
        {
            get { return __identificadorItinerario; }
            set { __identificadorItinerario = @value; }
        }

        /// <summary>
        /// The ten flags from here down pair a chegada name with a saida name that shares its
        /// suffix. Their first letters vary in case, which matters for where each lands in the
        /// alphabetical branches below.
        /// </summary>
        private bool __chegadaAdiantada;
        public virtual bool chegadaAdiantada
        {
            get { return __chegadaAdiantada; }
            set { __chegadaAdiantada = @value; }
        }

        private bool __chegadaAtrasada;
        public virtual bool chegadaAtrasada
        {
            get { return __chegadaAtrasada; }
            set { __chegadaAtrasada = @value; }
        }

        private bool __saidaAdiantada;
        public virtual bool saidaAdiantada
        {
            get { return __saidaAdiantada; }
            set { __saidaAdiantada = @value; }
        }

        private bool __saidaAtrasada;
        public virtual bool saidaAtrasada
        {
            get { return __saidaAtrasada; }
            set { __saidaAtrasada = @value; }
        }

        private bool __ChegadaAnulada;
        public virtual bool ChegadaAnulada
        {
            get { return __ChegadaAnulada; }
            set { __ChegadaAnulada = @value; }
        }

        private bool __SaidaAnulada;
        public virtual bool SaidaAnulada
        {
            get { return __SaidaAnulada; }
            set { __SaidaAnulada = @value; }
        }

        private bool __ChegadaSuprimida;
        public virtual bool ChegadaSuprimida
        {
            get { return __ChegadaSuprimida; }
            set { __ChegadaSuprimida = @value; }
        }

        private bool __SaidaSuprimida;
        public virtual bool SaidaSuprimida
        {
            get { return __SaidaSuprimida; }
            set { __SaidaSuprimida = @value; }
        }

        private bool __ChegadaQuebraPlanejamento;
        public virtual bool ChegadaQuebraPlanejamento
        {
            get { return __ChegadaQuebraPlanejamento; }
            set { __ChegadaQuebraPlanejamento = @value; }
        }

        private bool __SaidaQuebraPlanejamento;
        public virtual bool SaidaQuebraPlanejamento
        {
            get { return __SaidaQuebraPlanejamento; }
            set { __SaidaQuebraPlanejamento = @value; }
        }


        public override void ReadComplex( RemObjects.SDK.Serializer aSerializer )
        {
            // Strict order follows declaration order. It reads codes and times first, then three
            // strings, entidade, codigoGrupoEntidade, LinhasEnlacesItinerario,
            // identificadorItinerario and finally the ten paired flags.
            if( aSerializer.RecordStrictOrder )
            {
                codigo = aSerializer.ReadInt32( "codigo" );
                codigoLinhasTabelas = aSerializer.ReadInt32( "codigoLinhasTabelas" );
                horaPrevistaChegada = aSerializer.ReadDateTime( "horaPrevistaChegada" );
                horaPrevistaSaida = aSerializer.ReadDateTime( "horaPrevistaSaida" );
                horaRealizadaChegada = aSerializer.ReadDateTime( "horaRealizadaChegada" );
                horaRealizadaSaida = aSerializer.ReadDateTime( "horaRealizadaSaida" );
                excluidoOperador = aSerializer.ReadBoolean( "excluidoOperador" );
                descricaoTerminal = aSerializer.ReadUtf8String( "descricaoTerminal" );
                identificadorTerminal = aSerializer.ReadUtf8String( "identificadorTerminal" );
                codigoProximoTerminal = aSerializer.ReadUtf8String( "codigoProximoTerminal" );
                entidade = (entidades2)aSerializer.Read( "entidade", typeof( entidades2 ), StreamingFormat.Default );
                codigoGrupoEntidade = aSerializer.ReadInt32( "codigoGrupoEntidade" );
            // This line and the rest up to the closing brace are indented less, but they still
            // belong to the strict-order branch and match the write order.
            LinhasEnlacesItinerario = (linhasEnlacesItinerarios2)aSerializer.Read( "LinhasEnlacesItinerario", typeof( linhasEnlacesItinerarios2 ), StreamingFormat.Default );
            identificadorItinerario = aSerializer.ReadUtf8String( "identificadorItinerario" );
            chegadaAdiantada = aSerializer.ReadBoolean( "chegadaAdiantada" );
            chegadaAtrasada = aSerializer.ReadBoolean( "chegadaAtrasada" );
            saidaAdiantada = aSerializer.ReadBoolean( "saidaAdiantada" );
            saidaAtrasada = aSerializer.ReadBoolean( "saidaAtrasada" );
            ChegadaAnulada = aSerializer.ReadBoolean( "ChegadaAnulada" );
            SaidaAnulada = aSerializer.ReadBoolean( "SaidaAnulada" );
            ChegadaSuprimida = aSerializer.ReadBoolean( "ChegadaSuprimida" );
            SaidaSuprimida = aSerializer.ReadBoolean( "SaidaSuprimida" );
            ChegadaQuebraPlanejamento = aSerializer.ReadBoolean( "ChegadaQuebraPlanejamento" );
            SaidaQuebraPlanejamento = aSerializer.ReadBoolean( "SaidaQuebraPlanejamento" );
            }
            else
            {
                // Alphabetical order compares names without regard to case. So lowercase
                // chegadaAdiantada comes first, then ChegadaAnulada, then chegadaAtrasada, and the
                // Saida group ends the list the same way, starting with saidaAdiantada.
                chegadaAdiantada = aSerializer.ReadBoolean( "chegadaAdiantada" );
                ChegadaAnulada = aSerializer.ReadBoolean( "ChegadaAnulada" );
                chegadaAtrasada = aSerializer.ReadBoolean( "chegadaAtrasada" );
                ChegadaQuebraPlanejamento = aSerializer.ReadBoolean( "ChegadaQuebraPlanejamento" );
                ChegadaSuprimida = aSerializer.ReadBoolean( "ChegadaSuprimida" );
                // The codigo group runs codigo, codigoGrupoEntidade, codigoLinhasTabelas,
                // codigoProximoTerminal, mixing int and string fields purely by name.
                codigo = aSerializer.ReadInt32( "codigo" );
                codigoGrupoEntidade = aSerializer.ReadInt32( "codigoGrupoEntidade" );
                codigoLinhasTabelas = aSerializer.ReadInt32( "codigoLinhasTabelas" );
                codigoProximoTerminal = aSerializer.ReadUtf8String( "codigoProximoTerminal" );
                descricaoTerminal = aSerializer.ReadUtf8String( "descricaoTerminal" );
                // entidade sorts between descricaoTerminal and excluidoOperador, and
                // LinhasEnlacesItinerario between identificadorTerminal and saidaAdiantada, so
                // both nested records sit mid-stream in this branch.
                entidade = (entidades2)aSerializer.Read( "entidade", typeof( entidades2 ), StreamingFormat.Default );
                excluidoOperador = aSerializer.ReadBoolean( "excluidoOperador" );
                horaPrevistaChegada = aSerializer.ReadDateTime( "horaPrevistaChegada" );
                horaPrevistaSaida = aSerializer.ReadDateTime( "horaPrevistaSaida" );
                horaRealizadaChegada = aSerializer.ReadDateTime( "horaRealizadaChegada" );
                horaRealizadaSaida = aSerializer.ReadDateTime( "horaRealizadaSaida" );
                identificadorItinerario = aSerializer.ReadUtf8String( "identificadorItinerario" );
                identificadorTerminal = aSerializer.ReadUtf8String( "identificadorTerminal" );
                LinhasEnlacesItinerario = (linhasEnlacesItinerarios2)aSerializer.Read( "LinhasEnlacesItinerario", typeof( linhasEnlacesItinerarios2 ), StreamingFormat.Default );
                saidaAdiantada = aSerializer.ReadBoolean( "saidaAdiantada" );
                SaidaAnulada = aSerializer.ReadBoolean( "SaidaAnulada" );
                saidaAtrasada = aSerializer.ReadBoolean( "saidaAtrasada" );
                SaidaQuebraPlanejamento = aSerializer.ReadBoolean( "SaidaQuebraPlanejamento" );
                SaidaSuprimida = aSerializer.ReadBoolean( "SaidaSuprimida" );

            }
        }
 
        
        /// <summary>
        /// Writes the same twenty-four values that ReadComplex reads, branch for branch. With
        /// codigo 4, codigoLinhasTabelas 9 and codigoGrupoEntidade 2, the strict stream writes 4
        /// and 9 first and 2 only after entidade. The alphabetical stream first writes five Chegada
        /// flags and then 4, 2, 9.
        /// </summary>
        public override void WriteComplex( RemObjects.SDK.Serializer aSerializer )
        {
            if( aSerializer.RecordStrictOrder )
            {
                aSerializer.WriteInt32( "codigo", codigo );
                aSerializer.WriteInt32 ( "codigoLinhasTabelas", codigoLinhasTabelas );
                aSerializer.WriteDateTime( "horaPrevistaChegada", horaPrevistaChegada );
                aSerializer.WriteDateTime( "horaPrevistaSaida", horaPrevistaSaida );
                aSerializer.WriteDateTime( "horaRealizadaChegada", horaRealizadaChegada );
                aSerializer.WriteDateTime( "horaRealizadaSaida", horaRealizadaSaida );
                aSerializer.WriteBoolean( "excluidoOperador", excluidoOperador );
                aSerializer.WriteUtf8String( "descricaoTerminal", descricaoTerminal );
                aSerializer.WriteUtf8String( "identificadorTerminal", identificadorTerminal );
                aSerializer.WriteUtf8String( "codigoProximoTerminal", codigoProximoTerminal );
                // In strict order the nested entidades2 is written between codigoProximoTerminal
                // and codigoGrupoEntidade, so its own fields appear in the stream at that point.
                aSerializer.Write( "entidade", entidade, typeof( entidades2 ), StreamingFormat.Default );
                aSerializer.WriteInt32( "codigoGrupoEntidade", codigoGrupoEntidade );
                aSerializer.Write( "LinhasEnlacesItinerario", LinhasEnlacesItinerario, typeof( linhasEnlacesItinerarios2 ), StreamingFormat.Default );
                aSerializer.WriteUtf8String( "identificadorItinerario", identificadorItinerario );
                // The four Adiantada and Atrasada flags are written before the six Anulada,
                // Suprimida and QuebraPlanejamento flags, as in the strict read branch.
                aSerializer.WriteBoolean( "chegadaAdiantada", chegadaAdiantada );
                aSerializer.WriteBoolean( "chegadaAtrasada", chegadaAtrasada );
                aSerializer.WriteBoolean( "saidaAdiantada", saidaAdiantada );
                aSerializer.WriteBoolean( "saidaAtrasada", saidaAtrasada );
                aSerializer.WriteBoolean( "ChegadaAnulada", ChegadaAnulada );
                aSerializer.WriteBoolean( "SaidaAnulada", SaidaAnulada );
                aSerializer.WriteBoolean( "ChegadaSuprimida", ChegadaSuprimida );
                aSerializer.WriteBoolean( "SaidaSuprimida", SaidaSuprimida );
                aSerializer.WriteBoolean( "ChegadaQuebraPlanejamento", ChegadaQuebraPlanejamento );
                aSerializer.WriteBoolean( "SaidaQuebraPlanejamento", SaidaQuebraPlanejamento );
            }
            else
            {
                // Uses the same alphabetical sequence as the read branch. A new property must go
                // at its case-insensitive alphabetical position here and in ReadComplex, and at
                // the same relative position in both strict branches.
                aSerializer.WriteBoolean( "chegadaAdiantada", chegadaAdiantada );
                aSerializer.WriteBoolean( "ChegadaAnulada", ChegadaAnulada );
                aSerializer.WriteBoolean( "chegadaAtrasada", chegadaAtrasada );
                aSerializer.WriteBoolean( "ChegadaQuebraPlanejamento", ChegadaQuebraPlanejamento );
                aSerializer.WriteBoolean( "ChegadaSuprimida", ChegadaSuprimida );
                aSerializer.WriteInt32( "codigo", codigo );
                aSerializer.WriteInt32( "codigoGrupoEntidade", codigoGrupoEntidade );
                aSerializer.WriteInt32( "codigoLinhasTabelas", codigoLinhasTabelas );
                aSerializer.WriteUtf8String( "codigoProximoTerminal", codigoProximoTerminal );
                aSerializer.WriteUtf8String( "descricaoTerminal", descricaoTerminal );
                aSerializer.Write( "entidade", entidade, typeof( entidades2 ), StreamingFormat.Default );
                aSerializer.WriteBoolean( "excluidoOperador", excluidoOperador );
                aSerializer.WriteDateTime( "horaPrevistaChegada", horaPrevistaChegada );
                aSerializer.WriteDateTime( "horaPrevistaSaida", horaPrevistaSaida );
                aSerializer.WriteDateTime( "horaRealizadaChegada", horaRealizadaChegada );
                aSerializer.WriteDateTime( "horaRealizadaSaida", horaRealizadaSaida );
                aSerializer.WriteUtf8String( "identificadorItinerario", identificadorItinerario );
                aSerializer.WriteUtf8String( "identificadorTerminal", identificadorTerminal );
                aSerializer.Write( "LinhasEnlacesItinerario", LinhasEnlacesItinerario, typeof( linhasEnlacesItinerarios2 ), StreamingFormat.Default );
                aSerializer.WriteBoolean( "saidaAdiantada", saidaAdiantada );
                aSerializer.WriteBoolean( "SaidaAnulada", SaidaAnulada );
                aSerializer.WriteBoolean( "saidaAtrasada", saidaAtrasada );
                aSerializer.WriteBoolean( "SaidaQuebraPlanejamento", SaidaQuebraPlanejamento );
                aSerializer.WriteBoolean( "SaidaSuprimida", SaidaSuprimida );
            }
         }
    }

    [ActivatorAttribute,Obfuscation( Exclude=true, ApplyToMembers=false)]
    public class linhasTerminais_Activator : TypeActivator
    {
        /// <summary>
        /// Hands the serializer a blank linhasTerminais2, whose twenty-four values ReadComplex then
        /// fills.
        /// </summary>
        public override object CreateInstance()
        {
            return new linhasTerminais2();
        }
    }
}
