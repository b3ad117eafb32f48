/*
 * Maps the ReferenciaTipo entity to the REFERENCIAS_TIPO table in the Firebird schema, with Codigo
 * as a key the database generates on insert and each property tied to an upper-case column of its
 * own.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.RD.Mapping
{
    public class ReferenciasTipoMap : EntityTypeConfiguration<Entidades.ReferenciaTipo>
    {
        public ReferenciasTipoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Same one-character, non-null form as Apagado on Referencia, so both tables hold this
            // flag the same way.
            Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            ToTable("REFERENCIAS_TIPO", "Firebird");

            #region Firebird
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Categoria).HasColumnName("CATEGORIA");
            Property(t => t.Icone).HasColumnName("ICONE");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            #endregion
        }
    }
}
