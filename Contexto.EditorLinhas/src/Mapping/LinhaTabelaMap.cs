using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaTabela to LINHAS_TABELAS. Column names are fixed strings here, so a property can
    /// be renamed freely, but editing a name below changes the SQL EF generates.
    /// </summary>
    public class LinhaTabelaMap : EntityTypeConfiguration<LinhaTabela>
    {
        public LinhaTabelaMap()
        {
            this.HasKey(t => t.Codigo);

            // Identity: EF leaves CODIGO out of the INSERT and reads the database-assigned value
            // back after SaveChanges.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.IdentificadorLinha)
                .HasMaxLength(64);
            this.Property(t => t.IdentificadorTabela)
                .HasMaxLength(64);
            this.Property(t => t.IdentificadorJornada)
                .HasMaxLength(64);
            this.Property(t => t.DescricaoLinha)
                .HasMaxLength(250);
            this.Property(t => t.TipoVeiculo)
                .HasMaxLength(64);
            // Required single fixed-length character. A null fails EF validation on SaveChanges.
            this.Property(t => t.Carregado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            // Unlike Carregado and Atualizado, this flag is not required, so null is a valid
            // stored state.
            this.Property(t => t.StatusRemocao)
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.Atualizado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("LINHAS_TABELAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.IdentificadorTabela).HasColumnName("IDENTIFICADOR_TABELA");
            this.Property(t => t.IdentificadorJornada).HasColumnName("IDENTIFICADOR_JORNADA");
            this.Property(t => t.DescricaoLinha).HasColumnName("DESCRICAO_LINHA");
            this.Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            // Several properties differ from their columns, e.g. Ativacao is DATA_HORA_ATIVACAO
            // and ViagensPrevistas is VIAGENS_PREVISTAS_REAL. Search by column name, not property
            // name.
            this.Property(t => t.Ativacao).HasColumnName("DATA_HORA_ATIVACAO");
            this.Property(t => t.Viagens).HasColumnName("VIAGENS");
            this.Property(t => t.TipoVeiculo).HasColumnName("TIPO_VEICULO");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.Carregado).HasColumnName("CARREGADO");
            this.Property(t => t.StatusRemocao).HasColumnName("STATUS_REMOCAO");
            this.Property(t => t.DataHoraFimRealizado).HasColumnName("DATA_HORA_FIM_REALIZADO");
            this.Property(t => t.DataHoraFimPrevisto).HasColumnName("DATA_HORA_FIM_PREVISTO");
            this.Property(t => t.TipoFimRealizado).HasColumnName("TIPO_FIM_REALIZADO");
            this.Property(t => t.Atualizado).HasColumnName("ATUALIZADO");
            this.Property(t => t.DataInsercao).HasColumnName("DATA_HORA_INSERCAO");
            this.Property(t => t.ViagensPrevistas).HasColumnName("VIAGENS_PREVISTAS_REAL");
            this.Property(t => t.ViagensRealizadas).HasColumnName("VIAGENS_REALIZADAS");
            this.Property(t => t.Valido).HasColumnName("VALIDO");
            this.Property(t => t.Cancelado).HasColumnName("CANCELADO");
            this.Property(t => t.StatusIntegracao).HasColumnName("STATUS_INTEGRACAO");

            // Optional: CodigoLinha may be null, leaving the row without a Linhas parent.
            this.HasOptional(t => t.Linhas)
                .WithMany(t => t.LinhasTabelas)
                .HasForeignKey(d => d.CodigoLinha);
        }
    }
}
