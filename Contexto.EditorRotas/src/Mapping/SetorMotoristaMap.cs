/*
 * Entity Framework configuration that maps SetorMotorista to the SETORES_MOTORISTAS table in the
 * Firebird schema, with an identity key Codigo and explicit columns for CodigoRota and Apagado.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorMotoristaMap : EntityTypeConfiguration<SetorMotorista>
    {
        public SetorMotoristaMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_MOTORISTAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            // Unlike in SetorMap, Apagado gets no required or length rule here, so only its column
            // name is fixed.
            Property(t => t.Apagado).HasColumnName("APAGADO"); 
        }
    }
}
