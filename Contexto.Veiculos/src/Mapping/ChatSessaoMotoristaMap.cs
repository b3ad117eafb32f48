/*
 * Maps the chat session entity onto the CHAT_SESSAO_MOTORISTA table in the Firebird schema for
 * Entity Framework. Codigo is a database-generated key, and only scalar columns are configured,
 * with no relationships.
 */
namespace Contexto.Veiculos.Mapping
{
    public class ChatSessaoMotoristaMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ChatSessaoMotorista>
    {
        public ChatSessaoMotoristaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // With Identity, the database assigns Codigo on insert and Entity Framework reads the
            // value back after saving, so a Codigo set in code before an insert is not sent.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("CHAT_SESSAO_MOTORISTA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculoDispositivo).HasColumnName("CODIGO_VEICULO_DISPOSITIVO");
            this.Property(t => t.Id).HasColumnName("ID");
            // Several property names differ from their columns, for example Inicio maps to
            // DATA_INICIO and RegistrationID to REGISTRATION_ID_TABLET, so a rename must keep
            // these column names.
            this.Property(t => t.Inicio).HasColumnName("DATA_INICIO");
            this.Property(t => t.Fim).HasColumnName("DATA_FIM");
            this.Property(t => t.MatriculaMotorista).HasColumnName("MATRICULA_MOTORISTA");
            this.Property(t => t.InicioServidor).HasColumnName("DATA_INICIO_SERVIDOR");
            this.Property(t => t.FimServidor).HasColumnName("DATA_FIM_SERVIDOR");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.RegistrationID).HasColumnName("REGISTRATION_ID_TABLET");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
