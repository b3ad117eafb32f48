/*
 * Maps driver summons records onto CONVOCACOES_MOTORISTAS in the Firebird schema, with a
 * database-generated Codigo key. Only column names are set, with no lengths, required flags or
 * relationships. In this model, CodigoEmpresa and MatriculaMotorista are therefore plain values
 * rather than foreign keys.
 */
namespace Contexto.Veiculos.Mapping
{
    public class ConvocacaoMotoristaMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ConvocacaoMotorista>
    {
        public ConvocacaoMotoristaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("CONVOCACOES_MOTORISTAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Each date property maps to a column made of the same words in upper case joined by
            // underscores, for example DataPrimeiraChamada maps to DATA_PRIMEIRA_CHAMADA.
            this.Property(t => t.DataAbertura).HasColumnName("DATA_ABERTURA");
            this.Property(t => t.DataComparecimento).HasColumnName("DATA_COMPARECIMENTO");
            this.Property(t => t.DataFechamento).HasColumnName("DATA_FECHAMENTO");
            this.Property(t => t.DataPrimeiraChamada).HasColumnName("DATA_PRIMEIRA_CHAMADA");
            this.Property(t => t.DataReferencia).HasColumnName("DATA_REFERENCIA");
            this.Property(t => t.DataSegundaChamada).HasColumnName("DATA_SEGUNDA_CHAMADA");
            this.Property(t => t.DataTerceiraChamada).HasColumnName("DATA_TERCEIRA_CHAMADA");
            this.Property(t => t.NomeMotorista).HasColumnName("NOME_MOTORISTA");
            this.Property(t => t.NumeroOcorrencias).HasColumnName("NUMERO_OCORRENCIAS");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.ProvidenciaTomada).HasColumnName("PROVIDENCIA_TOMADA");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.MatriculaMotorista).HasColumnName("MATRICULA_MOTORISTA");
            // Status and Finalizado are separate columns, so updating one does not change the
            // other in the database.
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.Finalizado).HasColumnName("FINALIZADO");
        }
    }
}
