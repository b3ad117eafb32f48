/*
 * Maps ServicoEventos to VIEW_SERVICO_EVENTOS in the Firebird schema, keyed by CODIGO. The campo
 * codes, linha, servico and description are plain columns, and no relationships are declared.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class ServicoEventosMap : EntityTypeConfiguration<ServicoEventos>
    {
        public ServicoEventosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity tells EF that the database supplies CODIGO, so EF leaves it out of inserts.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_SERVICO_EVENTOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoCampo).HasColumnName("CODIGO_CAMPO");
            this.Property(t => t.CodigoCampoServico).HasColumnName("CODIGO_CAMPO_SERVICO");
            // Linha and Servico are mapped as ordinary columns, not as links to other entities.
            this.Property(t => t.Linha).HasColumnName("LINHA");
            this.Property(t => t.Servico).HasColumnName("SERVICO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
