/*
 * Defines entidades2, a remotable record with two integer codes and two nested arrays. It also
 * defines the activator that the RemObjects SDK uses to create an instance before filling it. The
 * serializer calls WriteComplex to send an instance, and calls ReadComplex on a fresh instance
 * from entidades_Activator to rebuild it. Both methods choose one of two field orders from
 * RecordStrictOrder, so each read branch must match the write branch for the same flag.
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
    /// The named ActivatorClass supplies empty instances for deserialization. The properties only
    /// store and return their backing fields, so a new instance holds 0 codes and null arrays until
    /// ReadComplex assigns them.
    /// </summary>
    [Remotable( ActivatorClass=typeof( entidades_Activator ) )]
    [Obfuscation( Exclude=true )]
    public class entidades2 : RemObjects.SDK.Types.ComplexType
    {
        private int __codigoEntidadeGrupo;
        public virtual int codigoEntidadeGrupo
        {
            get { return __codigoEntidadeGrupo; }
            set { __codigoEntidadeGrupo = @value; }
        }

        private linhasEntidadesFormas2[] __entidadesFormas;
        public virtual linhasEntidadesFormas2[] entidadesFormas
        {
            get { return __entidadesFormas; }
            set { __entidadesFormas = @value; }
        }

        private int __codigoTabela;
        public virtual int codigoTabela
        {
            get { return __codigoTabela; }
            set { __codigoTabela = @value; }
        }

        private valoresEntidades2[] __valoresEntidade;
        public virtual valoresEntidades2[] valoresEntidade
        {
            get { return __valoresEntidade; }
            set { __valoresEntidade = @value; }
        }


        public override void ReadComplex( RemObjects.SDK.Serializer aSerializer )
        {
            // Strict order follows the declaration order: codigoEntidadeGrupo, entidadesFormas,
            // codigoTabela, valoresEntidade.
            if( aSerializer.RecordStrictOrder )
            {
                codigoEntidadeGrupo = aSerializer.ReadInt32( "codigoEntidadeGrupo" );
                // Arrays go through the generic Read with their declared array type, and the
                // result is cast back to that type.
                entidadesFormas = (linhasEntidadesFormas2[])aSerializer.Read( "entidadesFormas", typeof( linhasEntidadesFormas2[] ), StreamingFormat.Default );
                codigoTabela = aSerializer.ReadInt32( "codigoTabela" );
                valoresEntidade = (valoresEntidades2[])aSerializer.Read( "valoresEntidade", typeof( valoresEntidades2[] ), StreamingFormat.Default );
            }
            else
            {
                // Without strict order the fields follow alphabetical name order, so both integers
                // come before both arrays.
                codigoEntidadeGrupo = aSerializer.ReadInt32( "codigoEntidadeGrupo" );
                codigoTabela = aSerializer.ReadInt32( "codigoTabela" );
                entidadesFormas = (linhasEntidadesFormas2[])aSerializer.Read( "entidadesFormas", typeof( linhasEntidadesFormas2[] ), StreamingFormat.Default );
                valoresEntidade = (valoresEntidades2[])aSerializer.Read( "valoresEntidade", typeof( valoresEntidades2[] ), StreamingFormat.Default );

            }
        }
 
        
        /// <summary>
        /// Writes in the same two orders that ReadComplex reads. With codigoEntidadeGrupo 5 and
        /// codigoTabela 7, the strict stream is 5, entidadesFormas, 7, valoresEntidade, and the
        /// other is 5, 7, entidadesFormas, valoresEntidade. A new property must go at matching
        /// positions in all four branches.
        /// </summary>
        public override void WriteComplex( RemObjects.SDK.Serializer aSerializer )
        {
            if( aSerializer.RecordStrictOrder )
            {
                aSerializer.WriteInt32( "codigoEntidadeGrupo", codigoEntidadeGrupo );
                aSerializer.Write( "entidadesFormas", entidadesFormas, typeof( linhasEntidadesFormas2[] ), StreamingFormat.Default );
                aSerializer.WriteInt32( "codigoTabela", codigoTabela );
                aSerializer.Write( "valoresEntidade", valoresEntidade, typeof( valoresEntidades2[] ), StreamingFormat.Default );
            }
            else
            {
                aSerializer.WriteInt32( "codigoEntidadeGrupo", codigoEntidadeGrupo );
                aSerializer.WriteInt32( "codigoTabela", codigoTabela );
                aSerializer.Write( "entidadesFormas", entidadesFormas, typeof( linhasEntidadesFormas2[] ), StreamingFormat.Default );
                aSerializer.Write( "valoresEntidade", valoresEntidade, typeof( valoresEntidades2[] ), StreamingFormat.Default );
            }
         }
    }

    [ActivatorAttribute,Obfuscation( Exclude=true, ApplyToMembers=false)]
    public class entidades_Activator : TypeActivator
    {
        /// <summary>
        /// Returns an empty entidades2 for the serializer to fill through ReadComplex.
        /// </summary>
        public override object CreateInstance()
        {
            return new entidades2();
        }
    }
}
