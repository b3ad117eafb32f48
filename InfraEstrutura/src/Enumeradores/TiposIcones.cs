using System.ComponentModel;

namespace InfraEstrutura.Enumeradores
{
    /// <summary>
    /// Enumerador com os tipos de icones de alarmes
    /// </summary>
    public enum TiposIcones
    {
        /// (Valor: 0) Enumerador Assalto
        [Description("icon-assalto")]
        IconAssalto,
        /// (Valor: 1) Enumerador Colisão  
        [Description("icon-colisao")]
        IconColisao,
        /// (Valor: 2) Enumerador Cone      
        [Description("icon-cone")]
        IconCone,

        /// (Valor: 3) Enumerador Mecanica    
        [Description("icon-mecanica")]
        IconMecanica,
        /// (Valor: 4) Enumerador Velocidade    
        [Description("icon-velocidade")]
        IconVelocidade,
        /// (Valor: 5) Enumerador Caminhão1  
        [Description("icon-truck2")]
        IconTruck2,
        /// (Valor: 6) Enumerador Car        
        [Description("icon-car")]
        IconCar,
        /// (Valor: 7) Enumerador Onibus Frente   
        [Description("icon-bus-front")]
        IconBusFront,
        /// (Valor: 8) Enumerador Onibus 2   
        [Description("icon-bus2")]
        IconBus2,
        /// (Valor: 9) Enumerador Onibus     
        [Description("icon-bus")]
        IconBus,
        /// (Valor: 10) Enumerador Van        
        [Description("icon-van")]
        IconVan,
        /// (Valor: 11) Enumerador Caminhão 
        [Description("icon-caminhao")]
        IconCaminhao,
        /// (Valor: 12) Enumerador Chave De Fenda
        [Description("icon-ferramenta")]
        IconFerramenta,
        /// (Valor: 13) Enumerador Relógio    
        [Description("icon-clock")]
        IconClock,
        /// (Valor: 14) Enumerador Disco    
        [Description("icon-disco")]
        IconDisco,
        /// (Valor: 15) Enumerador Foto    
        [Description("icon-foto")]
        IconFoto,

        /// (Valor: 16) Enumerador Sino   
        [Description("icon-sino")]
        IconSino,
        /// (Valor: 17) Enumerador Antena    
        [Description("icon-antena")]
        IconAntena,
        /// (Valor: 18) Enumerador Prancheta
        [Description("icon-prancheta")]
        IconPrancheta,
        /// (Valor: 19) Enumerador Grupo    
        [Description("icon-grupo")]
        IconGrupo,
        /// (Valor: 20) Enumerador Pessoa        
        [Description("icon-pessoa")]
        IconPessoa,
        /// (Valor: 21) Enumerador Chave    
        [Description("icon-chave")]
        IconChave,
        /// (Valor: 22) Enumerador Relogio Calendario     
        [Description("icon-calendar")]
        IconCalendar,
        /// (Valor: 23) Enumerador Barreira   
        [Description("icon-barreira")]
        IconBarreira,
        /// (Valor: 24) Enumerador Ambulância
        [Description("icon-ambulancia")]
        IconAmbulancia,
        /// (Valor: 25) Enumerador Ultrapassagem
        [Description("icon-ultrapassagem")]
        IconUltrapassagem,
        /// (Valor: 26) Enumerador Afunilamento
        [Description("icon-afunilamento")]
        IconAfunilamento,
        /// (Valor: 27) Enumerador Entroncamento
        [Description("icon-entroncamento")]
        IconEntroncamento,
        /// (Valor: 28) Enumerador Pedestre
        [Description("icon-pedestre")]
        IconPedestre,
        /// (Valor: 29) Enumerador Cascalho
        [Description("icon-cascalho")]
        IconCascalho,
        /// (Valor: 30) Enumerador Desmoronamento
        [Description("icon-desmoronamento")]
        IconDesmoronamento,
        /// (Valor: 31) Enumerador Fila
        [Description("icon-fila")]
        IconFila,
        /// (Valor: 32) Enumerador Odometro
        [Description("icon-odometro")]
        IconOdometro,
        /// (Valor: 33) Enumerador Policia        
        [Description("icon-policia")]
        IconPolicia,
        /// (Valor: 34) Enumerador Comida
        [Description("icon-food")]
        IconFood,
        /// (Valor: 35) Enumerador Pista
        [Description("icon-pista")]
        IconPista,
        /// (Valor: 36) Enumerador Sinal
        [Description("icon-sinal")]
        IconSinal,
        /// (Valor: 37) Enumerador Alfandega
        [Description("icon-alfandega")]
        IconAlfandega,
        /// (Valor: 38) Enumerador Oficial
        [Description("icon-oficial")]
        IconOficial,
        /// (Valor: 39) Enumerador Capotamento
        [Description("icon-capotamento")]
        IconCapotamento,
        /// (Valor: 40) Enumerador Consertar
        [Description("icon-consertar")]
        IconConsertar,
        /// (Valor: 41) Enumerador Pneu
        [Description("icon-pneu")]
        IconPneu,
        /// (Valor: 42) Enumerador Atencao
        [Description("icon-atencao")]
        IconAtencao,
        /// (Valor: 43) Enumerador Placa
        [Description("icon-placa")]
        IconPlaca,
        /// (Valor: 44) Enumerador Congestionamento
        [Description("icon-congestionamento")]
        IconCongestionamento,
        /// (Valor: 45) Enumerador Dialogo
        [Description("icon-dialogo")]
        IconDialogo,
        /// (Valor: 46) Enumerador Configuração
        [Description("icon-config")]
        IconConfig,
         /// (Valor: 47) Enumerador Ponteiro
        [Description("icon-pointer2")]
        IconPointer2
    }
}
