/*
 * Maps LinhaCobrador onto LINHAS_COBRADORES in the Firebird schema, caps the lengths of Matricula
 * and Descricao, and links each row to a required LinhaTabelaCobrador through CodigoLinhasTabela.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Mapping
{
    public class LinhaCobradorMap : EntityTypeConfiguration<LinhaCobrador>
    {
        public LinhaCobradorMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            Property(t => t.Matricula).HasMaxLength(64);
            // EF validation checks these lengths (64 for Matricula, 250 for Descricao) when
            // saving, so a 251-character description fails.
            Property(t => t.Descricao).HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("LINHAS_COBRADORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhasTabela).HasColumnName("CODIGO_LINHAS_TABELAS");
            // Several properties are stored under different names: Matricula in
            // IDENTIFICADOR_COBRADOR, Entrada in ENTRADA_PREVISTA, Descricao in DESCRICAO_COBRADOR
            // and Saida in SAIDA_PREVISTA.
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
