/*
 * Entity Framework fluent configuration for TabelaVerticalEntidade on table TABELAS_VERTICAIS in
 * schema Firebird. Codigo is the key, and each other property maps to its own column with no
 * length or required rules.
 */
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    public class TabelasVerticaisEntidadesMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TabelaVerticalEntidade>
    {
        public TabelasVerticaisEntidadesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("TABELAS_VERTICAIS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGO_TIPO");
            // Apagado and PermiteFormas carry no length or required rule here, so any string, or
            // null, passes Entity Framework validation.
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.PermiteFormas).HasColumnName("PERMITE_FORMAS");
        }
    }
}
