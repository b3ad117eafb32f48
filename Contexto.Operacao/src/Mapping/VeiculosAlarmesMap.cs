/*
 * Configures how Entity Framework maps the VeiculoAlarme entity onto the VEICULOS_ALARMES table in
 * the Firebird schema. The constructor works in three stages. It first sets the key and the column
 * facets, which are length, fixed width and required. It then gives every property its column
 * name. Finally it links the navigation properties to their foreign key columns. Calls on the same
 * property in separate statements build up one configuration, so facets and names set in different
 * places all apply together.
 */
#region .
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;
#endregion

namespace Contexto.Operacao.Mapping
{
    public class VeiculosAlarmesMap : EntityTypeConfiguration<VeiculoAlarme>
    {
        #region .

        public VeiculosAlarmesMap()
        {
            // Codigo is the only key column, so Entity Framework treats rows with the same CODIGO
            // as one tracked alarm.
            HasKey(t => t.Codigo);

            // Identity means the database supplies CODIGO on insert. Entity Framework leaves
            // Codigo out of the INSERT and reads the generated value back afterwards.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Status is a one-character fixed-width column. Unlike Processado and
            // AguardoHistorico, it is not marked required, so it may be null.
            Property(t => t.Status).IsFixedLength().HasMaxLength(1);
            // Endereco, Bairro, Cidade, Mensagem, EventoRelacaoOS, CodigoOS and Motorista all
            // share the same 64-character maximum length.
            Property(t => t.Endereco).HasMaxLength(64);
            Property(t => t.Bairro).HasMaxLength(64);
            Property(t => t.Cidade).HasMaxLength(64);
            Property(t => t.Mensagem).HasMaxLength(64);
            Property(t => t.EventoRelacaoOS).HasMaxLength(64);
            Property(t => t.CodigoOS).HasMaxLength(64);
            // Processado and AguardoHistorico are mapped as non-nullable single-character columns,
            // so each needs a value before the alarm is saved.
            Property(t => t.Processado).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.AguardoHistorico).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.Motorista).HasMaxLength(64);
            // Table & Column Mappings
            ToTable("VEICULOS_ALARMES", "Firebird");
            // These column names add to the facets set above instead of replacing them. For
            // example, Codigo ends up both identity-generated and mapped to CODIGO.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.CodigoAVL).HasColumnName("CODIGOAVL");
            Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGOALARMEEVENTO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            Property(t => t.DataHoraTermino).HasColumnName("DATAHORA_TERMINO");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            Property(t => t.SinalGPS).HasColumnName("SINALGPS");
            Property(t => t.Direcao).HasColumnName("DIRECAO");
            Property(t => t.NivelAcesso).HasColumnName("NIVELACESSO");
            Property(t => t.Endereco).HasColumnName("ENDERECO");
            Property(t => t.Bairro).HasColumnName("BAIRRO");
            Property(t => t.Cidade).HasColumnName("CIDADE");
            Property(t => t.UF).HasColumnName("UF");
            Property(t => t.Mensagem).HasColumnName("MENSAGEM");
            Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            Property(t => t.EventoRelacaoDataHora).HasColumnName("EVENTORELACAO_DATAHORA");
            Property(t => t.EventoRelacaoLatitude).HasColumnName("EVENTORELACAO_LATITUDE");
            Property(t => t.EventoRelacaoLongitude).HasColumnName("EVENTORELACAO_LONGITUDE");
            Property(t => t.CodigoInconformPacMan).HasColumnName("CODIGOINCONFORMPACMAN");
            Property(t => t.EventoRelacaoOS).HasColumnName("EVENTORELACAO_OS");
            Property(t => t.CodigoOS).HasColumnName("CODIGO_OS");
            Property(t => t.CodigoSetorCumprimento).HasColumnName("CODIGOSETORCUMPRIMENTO");
            Property(t => t.TipoAtraso).HasColumnName("TIPOATRASO");
            Property(t => t.Processado).HasColumnName("PROCESSADO");
            Property(t => t.AguardoHistorico).HasColumnName("AGUARDO_HISTORICO");
            Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            Property(t => t.CodigoRegistroTerminal).HasColumnName("CODIGOREGISTROTERMINAL");
            Property(t => t.CodigoAlarmesJustificativas).HasColumnName("CODIGOALARMESJUSTIFICATIVAS");
            Property(t => t.CodigoAlarmePai).HasColumnName("CODIGO_ALARME_PAI");
            Property(t => t.Motorista).HasColumnName("MOTORISTA");
            // Hodometro1 maps to HODOMETRO and Hodometro2 maps to HODOMETRO_SOBRA, so the property
            // names do not follow the column names. Keep this pairing when renaming either side.
            Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            Property(t => t.CodigoRegistroTerminalOcorrenc).HasColumnName("CODIGOREGISTROTERMINAL_OCORRENC");
            Property(t => t.CodigoJustificativaInvalidacao).HasColumnName("CODIGOJUSTIFICATIVAINVALIDACAO");
            Property(t => t.CodigoJustificativaTabVertical).HasColumnName("CODIGOJUSTIFICATIVATABVERTICAL");
            Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            Property(t => t.Estornado).HasColumnName("ESTORNADO");
            Property(t => t.CodigoAlarmeOrigem).HasColumnName("CODIGO_ALARME_ORIGEM");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            // The property name differs from its column IDENTIFICADOR_DE, so this mapping is the
            // only link between the two.
            Property(t => t.IdentificadorDispositivoEvento).HasColumnName("IDENTIFICADOR_DE");

            // Relationships
            HasRequired(t => t.AlarmesEventos)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoAlarmeEvento);

            // HasRequired makes each foreign key non-nullable, and each saved alarm must point at
            // an existing principal. Through WithMany, the alarm also appears in that principal's
            // VeiculosAlarmes collection.
            HasRequired(t => t.Empresa)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoEmpresa);

            // This link is optional, so CodigoLinha may be null and an alarm can exist without a
            // LinhasTabelas row.
            HasOptional(t => t.LinhasTabelas)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoLinha);

            // CodigoVeiculo ties the alarm to its vehicle through the VeiculoPrincipal navigation.
            HasRequired(t => t.VeiculoPrincipal)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoVeiculo);

            // This link is required, so CodigoRegistroTerminalOcorrenc must be set for every
            // alarm.
            HasRequired(t => t.TerminalOcorrencia)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoRegistroTerminalOcorrenc);
        }

        #endregion
    }
}
