using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the repository rows sent by the vehicles to TABELAS_REPOSITORIO. Hodometro is computed
    /// from Hodometro1 and Hodometro2 and is not mapped.
    /// </summary>
    public class TabelaRepositorioMap : EntityTypeConfiguration<TabelaRepositorio>
    {
        public TabelaRepositorioMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Sessao)
                .HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("TABELAS_REPOSITORIO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.Sessao).HasColumnName("SESSAO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");

            // TABELAS_REPOSITORIO has no macro tree column; the tree code is kept per field in
            // TABELAS_REPOSITORIO_CAMPOS.
            this.Ignore(t => t.CodigoMacroArvore);
        }
    }
}
