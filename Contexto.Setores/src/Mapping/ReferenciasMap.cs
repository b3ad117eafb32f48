/*
 * Tells Entity Framework how the Referencia entity is stored in the REFERENCIAS table of the
 * Firebird schema. The constructor sets Codigo as a key that the database generates, limits
 * Apagado to one required fixed-width character, and then names the column for each mapped
 * property. These settings apply only when the class is added to a model builder's configurations.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ReferenciasMap : EntityTypeConfiguration<Entidades.Referencia>
    {
        public ReferenciasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Apagado must hold exactly one character. IsFixedLength with HasMaxLength(1) gives a
            // column one character wide, and IsRequired makes the model reject null on save.
            Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            ToTable("REFERENCIAS", "Firebird");

            #region Firebird
            // Codigo was already configured above. EF merges both calls on the same property, so
            // the Identity option and this column name both apply.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.ChaveEstrangeira).HasColumnName("CHAVEESTRANGEIRA");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Raio).HasColumnName("RAIO");
            Property(t => t.CodigoTipoReferencia).HasColumnName("CODIGOTIPOREFERNCIA");
            Property(t => t.Contato).HasColumnName("CONTATO");
            // The property and column names differ here. Telefone reads from and writes to
            // CONTATO_FONE, so renaming either side breaks the binding.
            Property(t => t.Telefone).HasColumnName("CONTATO_FONE");
            Property(t => t.Endereco).HasColumnName("ENDERECO");
            Property(t => t.Bairro).HasColumnName("BAIRRO");
            Property(t => t.Cidade).HasColumnName("CIDADE");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            #endregion
        }
    }
}
