#region Usings
using Contexto.Veiculos.Entidades;
#endregion Usings

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps GruposControle to the GRUPOSCONTROLE table. No lengths or required flags are
    /// configured, so every column takes its rules from the property types alone.
    /// </summary>
    public class GruposControleMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<GruposControle>
    {
        /// <summary>
        /// Codigo is an identity column, so on insert EF leaves it out and reads back the generated
        /// value. Any value set beforehand is ignored.
        /// </summary>
        public GruposControleMap()
        {
            // Entidade:GRUPOSCONTROLE

            // Propriedades da chave
            this.HasKey(t => t.Codigo);

            // Atributos da chave
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Tabela & Colunas
            this.ToTable("GRUPOSCONTROLE", "Firebird");

            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.MultiGrupo).HasColumnName("MULTIGRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // The owning company is held only as a plain code. No relationship is mapped, so EF
            // does not check it or load the company.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
        }
    }
}
