#region Usings
using Contexto.Veiculos.Entidades;
#endregion Usings

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps the link rows that put a vehicle into a control group. Each link has its own identity
    /// key rather than a key built from the group and vehicle codes.
    /// </summary>
    public class GruposControleVeiculosMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<GruposControleVeiculos>
    {
        /// <summary>
        /// Because the key is the surrogate Codigo, the same vehicle and group pair can be inserted
        /// more than once unless the database prevents it.
        /// </summary>
        public GruposControleVeiculosMap()
        {
            // Entidade:GRUPOSCONTROLE_VEICULOS

            // Propriedades da chave
            this.HasKey(t => t.Codigo);

            // Atributos da chave
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Tabela & Colunas
            this.ToTable("GRUPOSCONTROLE_VEICULOS", "Firebird");

            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // These foreign codes are plain scalar columns with no mapped navigation. Deleting a
            // group or vehicle through EF does not touch these rows.
            this.Property(t => t.CodigoGrupoControle).HasColumnName("CODIGOGRUPOCONTROLE");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.CodigoAlarmes).HasColumnName("CODIGOALARMES");
        }
    }
}
