using Contexto.RD.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Central mapping for a manual sector record, tying it to a vehicle, a company, a sector and
    /// optionally a completed sector.
    /// </summary>
    public class SetoresManuaisMap : EntityTypeConfiguration<SetorManual>
    {
        public SetoresManuaisMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("SETORES_MANUAIS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSetor).HasColumnName("CODIGO_SETOR");
            Property(t => t.CodigoSetorRealizado).HasColumnName("CODIGO_SETOR_REALIZADO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.Controle).HasColumnName("CONTROLE");
            Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            Property(t => t.DataHoraInicio).HasColumnName("DATAHORA_INICIO");
            Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Homologado).HasColumnName("HOMOLOGADO");
            Property(t => t.CodigoMacro).HasColumnName("CODIGO_MACRO");
            Property(t => t.Versao).HasColumnName("VERSAO");
            Property(t => t.CRC).HasColumnName("CRC");
            Property(t => t.MacroDescricao).HasColumnName("MACRO_DESCRICAO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            // Property DataHoraModificado maps to DATAHORA_MODIFICACAO; the names differ on
            // purpose and must stay paired.
            Property(t => t.DataHoraModificado).HasColumnName("DATAHORA_MODIFICACAO");
            Property(t => t.MatriculaMotorista).HasColumnName("MATRICULA_MOTORISTA");
            Property(t => t.NomeMotorista).HasColumnName("NOME_MOTORISTA");
            Property(t => t.RecuperarRdOriginal).HasColumnName("RECUPERAR_RD_ORIGINAL");
            Property(t => t.Reprovado).HasColumnName("REPROVADO");
            Property(t => t.VersaoRecuperacao).HasColumnName("VERSAO_RECUPERACAO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.Turno).HasColumnName("TURNO");
            Property(t => t.CodigoTurno).HasColumnName("CODIGO_TURNO");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");

            // Relationships
            HasOptional(t => t.SetorRealizado)
                .WithMany(t => t.SetoresManuais)
                .HasForeignKey(d => d.CodigoSetorRealizado);
            // Company, sector and vehicle are required, so their codes must point at existing rows
            // before saving, otherwise the insert fails on the foreign key.
            HasRequired(t => t.Empresa)
                .WithMany(t => t.SetoresManuais)
                .HasForeignKey(d => d.CodigoEmpresa);
            HasRequired(t => t.Setor)
                .WithMany(t => t.SetoresManuais)
                .HasForeignKey(d => d.CodigoSetor);
            HasRequired(t => t.Veiculo)
                .WithMany(t => t.SetoresManuais)
                .HasForeignKey(d => d.CodigoVeiculo);
        }
    }
}
