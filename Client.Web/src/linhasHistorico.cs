/*
 * Defines linhasHistorico2, a remotable record of eight scalar values, and the activator that
 * creates it for deserialization. The values are the DateTime dataHora, integer latitude and
 * longitude, two integer codes, the double distanciaPercentual, a second DateTime
 * DataHoraPrevisaoChegada and the flag InconformidadePrevisaoChegada. WriteComplex sends the eight
 * values, and ReadComplex, called on a new instance, restores them. RecordStrictOrder decides
 * whether fields follow declaration order or alphabetical name order, and both methods must take
 * the same branch for the data to line up.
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
    /// Every member is a scalar, so no nested record is involved. On a fresh instance both DateTime
    /// fields hold DateTime.MinValue, the numbers hold 0 and the flag holds false until ReadComplex
    /// runs.
    /// </summary>
    [Remotable( ActivatorClass=typeof( linhasHistorico_Activator ) )]
    [Obfuscation( Exclude=true )]
    public class linhasHistorico2 : RemObjects.SDK.Types.ComplexType
    {
        private DateTime __dataHora;
        public virtual DateTime dataHora
        {
            get { return __dataHora; }
            set { __dataHora = @value; }
        }

        /// <summary>
        /// latitude and longitude are int rather than double, and both serialization methods pass
        /// them through unchanged as Int32 values.
        /// </summary>
        private int __latitude;
        public virtual int latitude
        {
            get { return __latitude; }
            set { __latitude = @value; }
        }

        private int __longitude;
        public virtual int longitude
        {
            get { return __longitude; }
            set { __longitude = @value; }
        }

        private int __codigoRegistroTerminal;
        public virtual int codigoRegistroTerminal
        {
            get { return __codigoRegistroTerminal; }
            set { __codigoRegistroTerminal = @value; }
        }

        private int __codigoPontoOnibus;
        public virtual int codigoPontoOnibus
        {
            get { return __codigoPontoOnibus; }
            set { __codigoPontoOnibus = @value; }
        }

        /// <summary>
        /// distanciaPercentual is the only double in the record and goes through ReadDouble and
        /// WriteDouble. Nothing here limits it to a range.
        /// </summary>
        private double __distanciaPercentual;
        public virtual double distanciaPercentual
        {
            get { return __distanciaPercentual; }
            set { __distanciaPercentual = @value; }
        }

        private DateTime __DataHoraPrevisaoChegada;
        public virtual DateTime DataHoraPrevisaoChegada
        {
            get { return __DataHoraPrevisaoChegada; }
            set { __DataHoraPrevisaoChegada = @value; }
        }

        private bool __InconformidadePrevisaoChegada;
        public virtual bool InconformidadePrevisaoChegada
        {
            get { return __InconformidadePrevisaoChegada; }
            set { __InconformidadePrevisaoChegada = @value; }
        }


        public override void ReadComplex( RemObjects.SDK.Serializer aSerializer )
        {
            // Strict order is dataHora, latitude, longitude, codigoRegistroTerminal,
            // codigoPontoOnibus, distanciaPercentual, DataHoraPrevisaoChegada,
            // InconformidadePrevisaoChegada.
            if( aSerializer.RecordStrictOrder )
            {
                dataHora = aSerializer.ReadDateTime( "dataHora" );
                latitude = aSerializer.ReadInt32( "latitude" );
                longitude = aSerializer.ReadInt32( "longitude" );
                codigoRegistroTerminal = aSerializer.ReadInt32( "codigoRegistroTerminal" );
                codigoPontoOnibus = aSerializer.ReadInt32( "codigoPontoOnibus" );
                distanciaPercentual = aSerializer.ReadDouble( "distanciaPercentual" );
                DataHoraPrevisaoChegada = aSerializer.ReadDateTime( "DataHoraPrevisaoChegada" );
                InconformidadePrevisaoChegada = aSerializer.ReadBoolean( "InconformidadePrevisaoChegada" );
            }
            else
            {
                // Alphabetical order here ignores case, so DataHoraPrevisaoChegada sorts after
                // codigoRegistroTerminal. InconformidadePrevisaoChegada falls between
                // distanciaPercentual and latitude rather than at the front, as a case-sensitive
                // sort would place it.
                codigoPontoOnibus = aSerializer.ReadInt32( "codigoPontoOnibus" );
                codigoRegistroTerminal = aSerializer.ReadInt32( "codigoRegistroTerminal" );
                dataHora = aSerializer.ReadDateTime( "dataHora" );
                DataHoraPrevisaoChegada = aSerializer.ReadDateTime( "DataHoraPrevisaoChegada" );
                distanciaPercentual = aSerializer.ReadDouble( "distanciaPercentual" );
                InconformidadePrevisaoChegada = aSerializer.ReadBoolean( "InconformidadePrevisaoChegada" );
                latitude = aSerializer.ReadInt32( "latitude" );
                longitude = aSerializer.ReadInt32( "longitude" );

            }
        }
 
        
        /// <summary>
        /// Writes the eight values in the order of the matching ReadComplex branch. With latitude
        /// 100 and longitude 200, the strict stream has them second and third, right after
        /// dataHora, while the alphabetical stream begins with codigoPontoOnibus and ends with 100,
        /// 200.
        /// </summary>
        public override void WriteComplex( RemObjects.SDK.Serializer aSerializer )
        {
            if( aSerializer.RecordStrictOrder )
            {
                aSerializer.WriteDateTime( "dataHora", dataHora );
                aSerializer.WriteInt32( "latitude", latitude );
                aSerializer.WriteInt32( "longitude", longitude );
                aSerializer.WriteInt32( "codigoRegistroTerminal", codigoRegistroTerminal );
                aSerializer.WriteInt32( "codigoPontoOnibus", codigoPontoOnibus );
                aSerializer.WriteDouble( "distanciaPercentual", distanciaPercentual );
                aSerializer.WriteDateTime( "DataHoraPrevisaoChegada", DataHoraPrevisaoChegada );
                aSerializer.WriteBoolean( "InconformidadePrevisaoChegada", InconformidadePrevisaoChegada );
            }
            else
            {
                aSerializer.WriteInt32( "codigoPontoOnibus", codigoPontoOnibus );
                aSerializer.WriteInt32( "codigoRegistroTerminal", codigoRegistroTerminal );
                aSerializer.WriteDateTime( "dataHora", dataHora );
                aSerializer.WriteDateTime( "DataHoraPrevisaoChegada", DataHoraPrevisaoChegada );
                aSerializer.WriteDouble( "distanciaPercentual", distanciaPercentual );
                aSerializer.WriteBoolean( "InconformidadePrevisaoChegada", InconformidadePrevisaoChegada );
                aSerializer.WriteInt32( "latitude", latitude );
                aSerializer.WriteInt32( "longitude", longitude );
            }
         }
    }

    [ActivatorAttribute,Obfuscation( Exclude=true, ApplyToMembers=false)]
    public class linhasHistorico_Activator : TypeActivator
    {
        /// <summary>
        /// Gives the serializer a blank linhasHistorico2 to fill through ReadComplex.
        /// </summary>
        public override object CreateInstance()
        {
            return new linhasHistorico2();
        }
    }
}
