/*
 * Entity Framework configuration that maps SetorRotaAgenda to SETORES_ROTAS_AGENDA in the Firebird
 * schema, with an identity key and one column for each day of the week next to the route code.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaAgendaMap : EntityTypeConfiguration<SetorRotaAgenda>
    {
        public SetorRotaAgendaMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_ROTAS_AGENDA", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoRota is stored as a plain value. No relationship is configured here, so EF
            // gives this entity no navigation to its route.
            Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            // Segunda through Domingo each map to their own column, so a single row holds the
            // whole week for its CodigoRota.
            Property(t => t.Segunda).HasColumnName("SEGUNDA");
            Property(t => t.Terca).HasColumnName("TERCA");
            Property(t => t.Quarta).HasColumnName("QUARTA");
            Property(t => t.Quinta).HasColumnName("QUINTA");
            Property(t => t.Sexta).HasColumnName("SEXTA");
            Property(t => t.Sabado).HasColumnName("SABADO");
            Property(t => t.Domingo).HasColumnName("DOMINGO");
        }
    }
}
