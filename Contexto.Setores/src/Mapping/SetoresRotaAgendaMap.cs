/*
 * Maps SetorRotaAgenda to SETORES_ROTAS_AGENDA. It holds a generated Codigo, a CodigoRota value,
 * and one column per weekday from SEGUNDA to DOMINGO. No relationship to SetorRota is declared, so
 * CodigoRota is stored as a plain value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class SetoresRotaAgendaMap : EntityTypeConfiguration<SetorRotaAgenda>
    {
        public SetoresRotaAgendaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS_AGENDA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            // Each weekday has its own column, so one agenda is a single row holding seven values;
            // a query about a given day has to name that day's property.
            this.Property(t => t.Segunda).HasColumnName("SEGUNDA");
            this.Property(t => t.Terca).HasColumnName("TERCA");
            this.Property(t => t.Quarta).HasColumnName("QUARTA");
            this.Property(t => t.Quinta).HasColumnName("QUINTA");
            this.Property(t => t.Sexta).HasColumnName("SEXTA");
            this.Property(t => t.Sabado).HasColumnName("SABADO");
            this.Property(t => t.Domingo).HasColumnName("DOMINGO");
        }
    }
}
