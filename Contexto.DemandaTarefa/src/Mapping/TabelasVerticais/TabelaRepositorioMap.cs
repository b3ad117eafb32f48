/*
 * Entity Framework fluent configuration for TabelaRepositorio on table TABELAS_REPOSITORIO in
 * schema Firebird. Codigo is a database-generated identity key, and Sessao is limited to 64
 * characters.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    public class TabelaRepositorioMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TabelaRepositorio>
    {
        public TabelaRepositorioMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Sessao)
                .HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("TABELAS_REPOSITORIO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGOVEICULO and DATAHORA have no underscore, unlike the column names in the other
            // maps. Renaming either breaks the mapping.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Sessao).HasColumnName("SESSAO");
        }
    }
}
