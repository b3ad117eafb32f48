/*
 * Maps cobrador assignments onto LINHAS_COBRADORES under the Firebird schema. Each row is tied to
 * one LinhaTabelaCobrador through a required key and appears in that entity's LinhasCobradores
 * collection.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class LinhasCobradoresMap : EntityTypeConfiguration<LinhaCobrador>
    {
        public LinhasCobradoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Matricula and Descricao are capped at 64 and 250 characters, and with EF validation
            // on, longer strings are rejected on save.
            this.Property(t => t.Matricula).HasMaxLength(64);
            this.Property(t => t.Descricao).HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("LINHAS_COBRADORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Several property names here differ from their column names. Renaming a property only
            // changes the C# side, but the column strings must stay as the table has them.
            this.Property(t => t.CodigoLinhasTabela).HasColumnName("CODIGO_LINHAS_TABELAS");
            this.Property(t => t.Matricula).HasColumnName("IDENTIFICADOR_COBRADOR");
            this.Property(t => t.Entrada).HasColumnName("ENTRADA_PREVISTA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO_COBRADOR");
            this.Property(t => t.Saida).HasColumnName("SAIDA_PREVISTA");

            // Relationships
            this.HasRequired(t => t.LinhaTabelaCobrador)
                .WithMany(t => t.LinhasCobradores)
                .HasForeignKey(d => d.CodigoLinhasTabela);

        }
    }
}
