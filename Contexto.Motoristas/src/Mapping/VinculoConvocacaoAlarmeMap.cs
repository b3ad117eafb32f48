using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class VinculoConvocacaoAlarmeMap : EntityTypeConfiguration<VinculoConvocacaoAlarme>
    {
        /// <summary>
        /// Every link needs a summons and a vehicle alarme; the operation is optional.
        /// </summary>
        public VinculoConvocacaoAlarmeMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("VINCULOS_CONVOCACOES_ALARMES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
            // CodigoAlarme is the required foreign key to VeiculoAlarme; CodigoAlarmeEvento beside
            // it takes part in no relationship.
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            // The property and column names differ: CodigoConvocacaoMotorista is stored in
            // CODIGO_CONVOCACAO and is the required key to the summons.
            this.Property(t => t.CodigoConvocacaoMotorista).HasColumnName("CODIGO_CONVOCACAO");
            this.Property(t => t.VeiculoIdentificador).HasColumnName("IDENTIFICADOR_VEICULO");
            this.Property(t => t.DataAlarme).HasColumnName("DATA_ALARME");
            this.Property(t => t.Ocorrencia).HasColumnName("OCORRENCIA");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.Reincidente).HasColumnName("REINCIDENTE");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.CodigoFCV).HasColumnName("CODIGO_FCV");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.DataExclusao).HasColumnName("DATA_EXCLUSAO");
            this.Property(t => t.InformacoesAdicionais).HasColumnName("INFORMACOES_ADICIONAIS");
            this.Property(t => t.CodigoOperacaoVeiculo).HasColumnName("CODIGO_OPERACAO_VEICULO");

            // Relacionamentos
            this.HasRequired(t => t.ConvocacaoMotorista)
                .WithMany(t => t.ListaConvocacoesAlarmes)
                .HasForeignKey(d => d.CodigoConvocacaoMotorista);

            // A null CodigoOperacaoVeiculo leaves Operacoes empty; Operacoes has no collection
            // back to the links.
            this.HasOptional(t => t.Operacoes)
                .WithMany()
                .HasForeignKey(d => d.CodigoOperacaoVeiculo);

            // CodigoAlarme must match an existing VeiculoAlarme.Codigo; the alarme keeps no list
            // of its links.
            this.HasRequired(t => t.VeiculoAlarme)
                .WithMany()
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
