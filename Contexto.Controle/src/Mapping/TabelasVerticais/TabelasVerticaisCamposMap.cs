/*
 * Entity Framework fluent configuration that maps TabelaVerticalCampo to table TAB_VERT_CAMPOS in
 * schema "Firebird", with an identity key, one fixed-width flag column and an explicit name for
 * each column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades.TabelasVerticais;

namespace Contexto.Controle.Mapping.TabelasVerticais
{
    public class TabelasVerticaisCamposMap : EntityTypeConfiguration<TabelaVerticalCampo>
    {
        /// <summary>
        /// The constructor does all the mapping, and calls on the same property add to one
        /// configuration, so the key settings and the later column name both apply to Codigo.
        /// </summary>
        public TabelasVerticaisCamposMap()
        {
            // Chave primária
            this.HasKey(t => t.Codigo);

            // Geração de valor automática
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Apagado is a non-nullable, fixed-width, single-character column, so every row must
            // hold exactly one character there.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Nome da tabela
            this.ToTable("TAB_VERT_CAMPOS", "Firebird");

            // Mapeamento de campos
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Only a column name is set for CodigoTabela; this class declares no navigation or
            // relationship for it.
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.NomeAmigavel).HasColumnName("NOME_AMIGAVEL");
            this.Property(t => t.Exclusivo).HasColumnName("EXCLUSIVO");
            this.Property(t => t.Obrigatorio).HasColumnName("OBRIGATORIO");
            this.Property(t => t.CodigoCampoTipo).HasColumnName("CODIGO_CAMPO_TIPO");
        }
    }
}
