/*
 * Configures how Entity Framework maps the Alarme entity onto the ALARMES table in the Firebird
 * schema. The constructor sets the key, disables value generation, applies length and required
 * rules, and then assigns the upper-case column names.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class AlarmesMap : EntityTypeConfiguration<Alarme>
    {
        public AlarmesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // The database does not generate keys here, so code that inserts an Alarme must set
            // Codigo itself. A duplicate value fails when the row is saved.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.Descricao).HasMaxLength(250);
            // Modelo and Apagado are each stored as a required single fixed-length character, so a
            // null value fails EF validation before saving.
            this.Property(t => t.Modelo).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("ALARMES", "Firebird");

            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Modelo).HasColumnName("MODELO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
        }
    }
}
