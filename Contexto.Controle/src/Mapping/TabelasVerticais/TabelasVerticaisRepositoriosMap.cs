/*
 * Entity Framework mapping of TabelaVerticalRepositorio onto TAB_VERT_REPOSITORIO under the schema
 * name "Firebird". Codigo is the key and is generated by the database. Apagado is required and
 * stored as a fixed one-character column. The remaining properties map to upper-case columns of
 * matching names.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Controle.Entidades.TabelasVerticais;

namespace Contexto.Controle.Mapping.TabelasVerticais
{
    public class TabelasVerticaisRepositoriosMap : EntityTypeConfiguration<TabelaVerticalRepositorio>
    {
        public TabelasVerticaisRepositoriosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Identity means the database assigns Codigo on insert and Entity Framework reads the
            // value back, so a Codigo set before saving is not sent.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TAB_VERT_REPOSITORIO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.CodigoCampo).HasColumnName("CODIGO_CAMPO");
            this.Property(t => t.ValorString).HasColumnName("VALOR_STRING");
            // ValorInteiro is a nullable int, so the column accepts NULL; ValorString gets no
            // length or required rule here.
            this.Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
        }
    }
}
