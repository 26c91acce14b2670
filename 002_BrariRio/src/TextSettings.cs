/*
 * Keeps the game's tutorial text as static jagged string arrays, two tables per language, and
 * writes a generated C# class of localized names from a text resource. Each table is indexed first
 * by a tutorial group and then by a step within that group. The main tables hold the dialogue line
 * for each step, and the small tables hold short hints, with empty strings where a step has none.
 * GenerateNames reads a tab-separated Names asset for one SystemLanguage and hands each row's name
 * and value to GetName, which turns them into an assignment statement. It then saves all the
 * statements as the constructor body of a TextNames subclass under Assets/Scripts. Nothing in this
 * class reads the tables back; they are public fields that other code indexes directly.
 */
using UnityEngine;

using System.IO;
/// <summary>
/// A class with no instance state: every member is static, so all callers share the tables, and the
/// initializers run before the first use of the class. The arrays are public and mutable, so any
/// code that assigns an element changes the text that every later reader gets, for every caller in
/// the program.
/// </summary>
public class TextSettings{


	/// <summary>
	/// English main tutorial text, with 17 rows at indices 0 to 16. Row 0 is eight empty strings,
	/// so the first group with dialogue is at index 1. Rows differ in length: rows 10 and 15 have
	/// one entry each, and rows 1 and 8 have seven. A step index that is valid in one row can
	/// therefore be out of range in another. For example, mainTuto_Eng[4] has steps 0 to 2, so
	/// mainTuto_Eng[4][3] throws IndexOutOfRangeException. Check the length of the chosen row
	/// before indexing it.
	/// </summary>
	public static string[][] mainTuto_Eng = 
	{
		new string[] { "","","","","","","","" },
		
		new string[] { "Incoming! A large group zombies has been detected. We're ready to fight, sir!",
			"Defense system is online! We're safe for now.",
			"Warning! A large wave of zombies is inbound.",
			"Zombie Titan! Nobody's been able to kill one!",
			"The shield's down! Sir, hold on!",
			"You can't stop him, sir. I'll cover your retreat. Fall back! ",
			"Sir? Sir, wake up! Can you hear me? Sir?"	
		},
		
		new string[] { "Damn, are we really the only ones who've escaped?",
			"Sir, an abandoned military base has been found up ahead. We're saved!",
			"Excellent.I can help you rebuild everything!",
			"Look! They're coming from the south-east! Please, protect us!",
			"This is the only heliport.",
		},
		
		new string[] { "The virus has ravaged the entire globe. See for yourself!",
			"Please select the current mission area.",
			"We need to know what's out there. And we need to let whatever's out there know that we mean business.",
			"Clear out all the monsters in the area!",
			"Let's go!"
		},		
		new string[] { "Kill them all!",
			"Congratulations, sir. You've reached the next level!",
			"Click 'Next' to quickly enter the next stage.",
		},	
		new string[] { "This area needs to be cleared out.",
			"Sir, some good news! We can now invite other officers to join us.",
			"Click here to recruit a comrade!",
			"It's time to go!",
		},			
		new string[] { "This ally can increase your power and speed.",
			"It'll be difficult to escape this by going alone and relying on yourself.",
			"Click the communicator icon, then shoot like crazy!",
			"Let's keep fighting!",
		},				
		new string[] {
			"It's time to show them what we're made of!",
			"Ah, the Doctor's made some improvements to the base.",
			"Click the \"Base\" button to return to base. "
		},	
		new string[] { "Sir, thanks to you, our Laboratory is now up and running.",
			"Let's go in!",
			"Each time you get a new material, you can see which devices can be developed with it here.",
			"Click 'Research' to view Ramparts of different levels.",
			"Click 'Research' to develop this basic rampart!",
			"Here we can see how much ordinary material we have now.",
			"Click 'Research' to confirm.",
		},	
		new string[] { "The Laboratory's now back at full capacity!",
			"Here are the devices that you've already developed.",
			"Your available Refuel Points.",
			"Nicely done. Waiting up ahead is a creature we've never encountered before.",
		},				
		new string[] {
			"We've just got a couple of Crystals. Let's take a look at how to use them."
		},		
		new string[] { "Wow, you now have a backpack for your weapons!",
			"Let's try out our MP5.",
			"You're almost there…",
			"Wow, your MP5 has been transformed. Let's go and try it out!",
		},		
		new string[] { "Sir, a merchant found our base. If you're interested you can go and take a look.",
			"Click \"Base\" button",
		},		
		new string[] { "Hey there, handsome. I've just opened my store. I have everything you could ever need.",
			"See the store over there?",
		},		
		new string[] { "Welcome to the store. Here, you'll find some unexpected surprises.",
			"Now, we sell a total of 12 items.",
			"Every once in a while, I'll go and make a purchase.",
			"Of course, you can refresh instantly with some Gems.",
			"This weapon looks great! Let's buy it!",
			"Wow, you made a good choice! Do you need it?",
		},		
		new string[] {"Now, let's take a look at the weapon you've just bought."
		},		
		new string[] {"Let's equip the weapon we've just bought.",
			"Let's equip it.",
			"We could easily take on a small group of zombies with this weapon.",
		}
	};	
	
	
		/// <summary>
		/// German main tutorial text in the same shape as mainTuto_Eng: 17 rows, a blank row 0, and
		/// the same number of entries in each row. A group and step pair chosen for English
		/// therefore finds the line for the same moment here. If a row or step is added to or
		/// removed from one language, every main table needs the same change, or the indices no
		/// longer line up across languages.
		/// </summary>
		public static string[][] mainTuto_German = 
	{
		new string[] {"","","","","","","",""}, 
		
		
			
		
		
		
		
		new string[] {"Ankommend! Es wurde eine große Gruppe Zombies entdeckt. Sie sind auf dem Weg, aber wir sind zum Kampf bereit, Sir!",
			"Verteidigungssystem online! Wir sind erst mal sicher.",
			"Warnung Eine große Welle von Zombies ist eingehend.",
			"Zombie Titan! Keiner kann einen töten!",
			"Das Schild ist nicht aktiv! Sir, warte!",
			"Du kannst ihn nicht stoppen, Sir. Ich werde Deinen Rückzug abdecken. Ziehe Dich zurück! ",
			"Sir? Sir, wachen Sie auf! Können Sie mich hören? Sir?"	
		},
		
		new string[] { "Verdammt, Sie wir wirklich die einzigen, die entfliehen konnten?",
			"Sir, eine verlassene Militärbasis ist auf voraus gefunden worden. Wir sind gerettet!",
			"Ausgezeichnet.I can help you rebuild everything!",
			"Sieh! Sie kommen aus dem Südosten! Bitte, beschütze uns!",
			"Dies ist der einzige Heliport."
		},
		
		new string[] { "Das Virus hat den ganzen Globus befallen. Sehen Sie selbst!",
			"Bitte wähle einen aktuellen Missionsbereich aus.",
			"Wir müssen wissen, was da draußen ist. Und wir müssen die das draußen wissen lassen, dass wir es ernst meinen.",
			"Jage alle diese Monster aus dem Gebiet.",
			"Also los!"	
		},
		new string[] { "Tötet sie alle!",
			"Glückwunsch, Sir. Sie haben das nächste Level erreicht.",
			"Klicke auf 'Weiter', um die nächste Szene zu betreten.",
		},	
		new string[] { "Dieses Gebiet muss gesäubert werden.",
			"Sir, ein paar gute Nachrichten! Wir können jetzt andere Offiziere zu uns einladen. ",
			"Klicke hier, einen Kameraden anzuwerben!",
			"Es ist Zeit, zu gehen!"
		},			
		new string[] { "Dieser Alliierter kann Deine Kraft und Geschwindigkeit vermehren.",
			"Es wird schwierig sein, von hier zu alleine zu entkommen, wenn man sich auf sich selbst verlassen muss.",
			"Klicke auf das Kommunikatorsymbol und dann feuere wir verrückt!",
			"Wir kämpfen weiter!"
		},				
		new string[] {
			"Es ist an der Zeit, denen zu zeigen, aus welchem Holz wir geschnitzt sind!",		
			"Ah, die Wissenschaftler haben einige Verbesserungen an der Basis vorgenommen.",			
			"Klicke auf den 'Basis' Knopf, um zur Basis zurück zu kehren. "
		},		
		new string[] { "Sir, dank Ihnen ist unser Laboratorium wieder auf und funktioniert.",					
			"Gehen wir hinein!",
			"Jedes Mal, wenn Du neues Material erhältst, kannst Du sehen, welche Geräte Du damit hier entwickeln kannst.",
			"Klicke auf „Forschung“, damit Du Dir Wälle in verschiedenen Höhen ansehen kannst.",			
			"Klicke auf „Forschung“, um diesen einfachen Wall zu entwickeln.",
			"Hier können wir sehen, wie vile normales Material wir jetzt haben.",
			"Klicke auf „Forschung“, um zu bestätigen."
		},	
		new string[] { "Des Labors arbeiten jetzt wieder mit voller Leistung!",
			"Hier sind die Geräte, die Du schon entwickelt hast.",
			"Deine vorhandenen Nachtankpunkte.",
			"Nett gemacht. Voraus erwartet uns eine Kreatur, der wir noch zuvor begegnet sind."
		},				
		new string[] {
			"Wir haben nur noch nur ein paar Kristalle. Wollen wir mal sehen, was wir mit denen machen können."
		},		
		new string[] { "Wow, Du hast jetzt einen Rucksack für Deine Waffen!",
			"Probieren wir mal unser MP5 aus.",
			"Du bist fast dort…",
			"Wow, Dein MP5 ist umgebaut worden. Gehen wir und probieren es aus!",
		},		
		new string[] { "Sir, ein Händler hat unsere Basis gefunden. Wenn es Dich interessiert, kannst Du mal nachschauen gehen.",
			"Klicke auf den 'Basis' Knopf",
		},		
		new string[] { "Hallo Hübscher. Ich habe gerade meinen Laden eröffnet. Ich habe alles, was Du jemals brauchst.",
			"Siehst Du das Geschäft da drüben?",
		},		
		new string[] { "Willkommen in meinem Laden. Hier wirst Du einige unerwarteten Überraschungen finden.",
			"Jetzt verkaufen wir insgesamt 12 Dinge.",
			"Hin und wieder kaufe ich neu ein.",
			"Natürlich kannst Du sofort mit einigen Edelsteinen auffrischen.",
			"Diese Waffe sieht toll aus! Wir werden sie kaufen!",
			"Wow, das war eine gute Wahl von Dir! Du brauchst Sie?",
		},		
		new string[] {"Sehen wir uns die Waffe an, die Du gerade gekauft hast."
		},		
		new string[] {"Jetzt rüsten wir die Waffe aus, die wir gerade gekauft haben.",
			"Dann rüsten wir ihn aus.",
			"Mit dieser Waffe können wir es leicht mit einer Gruppe von Zombies aufnehmen."
		}
	};	
	
	/// <summary>
	/// Russian main tutorial text in the shared 17-row layout. C# strings are UTF-16, so Cyrillic
	/// needs no escaping in these literals. Whether it shows on screen depends on the font of
	/// whatever displays it, which this class does not choose. Leading and trailing spaces inside
	/// entries, as in the sixth step of row 1, are kept exactly as written, because nothing here
	/// trims them.
	/// </summary>
	public static string[][] mainTuto_Russian = 
	{

		new string[] { "","","","","","","","" },
		
		new string[] { "Входящее сообщение! Была обнаружена большая группа зомби. Они уже приближаются, но мы готовы сражаться, сэр!",
			"Система обороны онлайн! Сейчас мы в безопасности.",
			"Внимание! Приближается большая группа зомби.",
			"Зомби Титан! Никому еще не удавалось победить его!",
			"Щит вниз! Сэр, держитесь!",
			" Вы не можете остановить его, сэр. Я прикрою вас!. Отступайте! ",
			"Сэр? Сэр, очнитесь! Вы меня слышите? Сэр?"	
		},
		
		new string[] { "Черт, Действительно ли мы единственные, кто спасся?",
			"Сэр, впереди виднеется заброшенная военная база. Мы спасены!",
			"Отлично.я могу помочь вам восстановить все!",
			"Смотрите! Они идут с юго-востока! Пожалуйста, защитите нас!",
			"Это единственная вертолетная станция."
		},
		
		new string[] { "Вирус поглотил весь земной шар. Убедитесь в этом лично!",
			"Пожалуйста, выберите текущую территорию миссии.",
			"Мы должны знать о том, что там есть. Вне зависимости от того, что там есть, мы должны дать знать, что мы имеем ввиду бизнес.",
			"Очистите эту территорию от всех монстров!",
			"Поехали!"
		},	
		
		new string[] { "Убейте всех их!",
			"Поздравляем, сэр. Вы достигли следующего уровня!",
			"Нажмите 'Далее', чтобы перейти на следующий этап.",
		},	
		new string[] { "Эту территорию необходимо очистить.",
			"Сэр, немного хороших новостей! Теперь мы можем пригласить других людей с территории присоединиться к нам.",
			"Нажмите здесь, чтобы пригласить товарища!",
			"Время идти!",
		},				
		new string[] { "Этот союзник может увеличить вашу силу и скорость.",
			"Будет трудно избежать этого, проходя в одиночку и полагаясь лишь на себя.",
			"Нажмите на значок коммуникатора, а потом стреляйте изо всех сил!",
			"Продолжайте сражаться!",
		},				
		new string[] {
			"Пора показать им, из чего мы сделаны!",
			"О! Доктор сделал некоторые улучшения в базе.",
			"Нажмите кнопку 'База', чтобы вернуться на базу. "
		},	
		new string[] { "Сэр, благодаря вам, наша Лаборатория сейчас работает.",
			"Давайте войдем!",
			"Каждый раз, когда вы получаете новый материал, вы можете видеть, какие устройства могут быть разработаны с его помощью.",
			"Нажмите 'Исследовать' для обзора всех Крепостных Валов на разных уровнях.",
			"Нажмите 'Исследовать', чтобы развить этот основной крепостной вал!",
			"Здесь вы можете видеть, сколько обычного материала у вас есть на данный момент.",
			"Нажмите 'Исследовать', чтобы подтвердить.",
		},	
		new string[] { "Лаборатория теперь работает на полную мощность!",
			"Вот устройства, которые вы уже разработали.",
			"Ваши доступные Очки Дозаправки.",
			"Отлично! Ожидайте впереди существо, которое никогда не встречалось раньше.",
		},				
		new string[] {
			"Мы только что получили несколько Кристаллов. Давайте подумаем, как их использовать."
		},		
		new string[] { "Ничего себе, теперь у вас есть рюкзак для вашего оружия!",
			"Давайте испытаем наш MP5.",
			"Вы почти на месте…",
			"Ничего себе! Ваш MP5 трансформирован. Пойдемте испытаем его!",
		},		
		new string[] { "Сэр, торговец нашел нашу базу. Если вам интересно, вы можете пойти и смотреть.",
			"Нажмите кнопку 'База'",
		},		
		new string[] { "Эй, красавчик. Я только что открыл свой магазин. У меня есть все, в чем вы могли когда-либо нуждаться.",
			"Видите, вон там магазин?",
		},		
		new string[] { "Добро пожаловать в магазин. Здесь вы найдете неожиданные сюрпризы.",
			"В общей сложности мы продаем 12 позиций.",
			"Я пойду и куплю.",
			"Конечно вы можете обновить сразу с некоторыми Драгоценными камнями.",
			"Кажется, это оружие великолепно! Давайте купим его!",
			"О, вы сделали отличный выбор! Вам это надо?",
		},		
		new string[] {"А давайте взглянем на оружие, которые вы только что купили!"
		},		
		new string[] {"Давайте оборудуем оружие, которое мы только что купили.",
			"Давайте оснастим его!",
			"Мы могли бы легко пойти против небольшой группы зомби с этим оружием.",
		}
	};	
	

	/// <summary>
	/// Spanish main tutorial text, matching mainTuto_Eng row for row. Inverted marks and accented
	/// letters are ordinary characters inside the literals. Only the double quote and the backslash
	/// need escaping in C# source, as in the second step of row 12, where the button name Base sits
	/// between escaped quotes.
	/// </summary>
	public static string[][] mainTuto_Spanish = 
	{

		new string[] { "","","","","","","","" },
		
		new string[] { "¡Enemigos se acercan! Un gran grupo de zombies ha sido detectado. Ellos están en camino, pero ¡estamos dispuestos a luchar, señor!",
			"¡El sistema de defensa está en línea! Estamos a salvo por ahora.",
			"¡Advertencia! Una gran ola de zombies se acerca.",
			"¡Zombie Titan! ¡Nadie ha sido capaz de matar a uno!",
			"¡El escudo está desactivado! ¡Señor, espere! ",
			" No lo podrá detener, señor. Voy a cubrir su retirada. ¡Retroceda! ",
			"¿Señor? Señor, ¡despierte! ¿Puede oírme? ¿Señor?"	
		},
		
		new string[] { "Maldita sea, ¿Somos realmente los únicos que hemos escapado?",
			"Señor, una base militar abandonada se ha divisado más adelante. ¡Estamos salvados! ",
			"Excelente.¡yo puedo ayudarte a reconstruir todo!",
			" ¡Mira! Ellos vienen desde el sur-este! Por favor,¡protejenos! ",
			"Este es el único helipuerto."
		},
		
		new string[] { " El virus ha devastado todo el mundo. ¡Descúbrelo por ti mismo!",
			"Por favor, selecciona la zona de la misión actual.",
			"Tenemos que saber lo que hay ahí fuera. Y tenemos que dejar que lo que sea que por ahí sabemos que vamos en serio.",
			" ¡Acaba contodos los monstruos en la zona!",
			" ¡Vamonos!"
		},	
		new string[] { "¡Mátalos a todos!",
			"¡Enhorabuena, señor.! ¡Has alcanzado el siguiente nivel!",
			"Haga clic en 'Siguiente' para entrar rápidamente a la siguiente etapa.",
		},	
		new string[] {  "Esta área necesita ser limpiada.",
			" ¡Señor, una buena noticia! Ahora podemos invitar a otros oficiales en la zona para venir y unirse a nosotros.",
			"¡Haga clic aquí para reclutar a un camarada!",
			"¡Es hora de irnos!",
		},			
		new string[] { "Este aliado puede aumentar tu potencia y velocidad.",
			"Será difícil escapar de esto yendo sólo y dependiendo sólo de ti.",
			"Haga clic en el icono del comunicador, y, ¡a disparar como loco!",
			"¡Vamos a seguir luchando!",
		},				
		new string[] {
			"¡Es hora de mostrarles de que estamos hechos!",
			"Ah, el doctor ha hecho algunas mejoras a la base.",
			"Haz clic en el botón de 'base' para volver a la base. "
		},	
		new string[] { "Señor, gracias a usted, nuestro laboratorio está ahora en marcha y funcionando. ",
			"¡Entremos!",
			"Cada vez que recibas un nuevo material, podrás ver los dispositivos que se pueden desarrollar con ellos aquí.",
			"Haga clic en 'Investigación' para ver las Murallas de diferentes niveles.",
			"Haga clic en 'Investigación' ¡para mejorar esta muralla básica! ",
			"Aquí podemos ver la cantidad de material ordinario que tenemos ahora.",
			"Haga clic en 'Investigación' para confirmar.",
		},	
		new string[] { "¡El Laboratorio esta de nuevo a pleno rendimiento!",
			"Estos son los dispositivos que ya has desarrollado.",
			"Tus puntos de recarga disponibles.",
			"Muy bien hecho. Tenemos que averiguar quién es el instigador. Esperándonos delante hay una criatura que nunca hemos visto antes."
		},				
		new string[] {
			"Sólo tenemos un par de cristales. Echemos un vistazo a cómo utilizarlos."
		},		
		new string[] { "¡Wow, ahora tienes una mochila para tus armas!",
			"Probemos nuestra MP5.",
			"Ya casi ha terminado ...",
			"Wow, tu MP5 se ha transformado. ¡Vamos a probarla!",
		},		
		new string[] { "Señor, un comerciante encontró nuestra base. Si usted está interesado puede ir y echar un vistazo.",
			"Haga clic en el botón \"Base\" ",
		},		
		new string[] { "Hola, guapo. Acabo de abrir mi tienda. Tengo todo lo que puedas necesitar.",
			"¿Ver la tienda de allí?",
		},		
		new string[] { "Bienvenido a la tienda. Aquí, usted encontrará algunas sorpresas inesperadas.",
			"Ahora, vendemos un total de 12 artículos.",
			"De vez en cuando, voy a ir a hacer una compra.",
			"Por supuesto, puede actualizarla al instante con algunas gemas.",
			"¡Esta arma se ve muy bien! ¡Vamos a comprarla!",
			"Wow, ¡hizo una buena elección! ¿Lo necesitas?",
		},		
		new string[] {"Ahora, echemos un vistazo al arma que acabs de comprar."
		},		
		new string[] {"Vamos a equipar el arma que acabamos compramos.",
			"Vamos a equiparla.",
			"Podríamos eliminar fácilmente a un pequeño grupo de zombies con este arma.",
		}
	};	
	
	/// <summary>
	/// Portuguese main tutorial text. The step count of each row matches the English table. For
	/// example, row 14, the store scene, has six steps (indices 0 to 5), and rows 10 and 15 have a
	/// single step each. Any code that walks a row step by step should stop at the row's own length
	/// rather than at a fixed count.
	/// </summary>
	public static string[][] mainTuto_Port = 
	{
		new string[] { "","","","","","","","" },
		
		new string[] { "Inimigo se aproximando! Um grande grupo de zumbis foi detectado. Eles estão a caminho, mas estamos prontos para lutar, senhor!",
			"Sistema de defesa está online! Estamos a salvo por enquanto.",
			"Atenção! Uma grande onda de zumbis estão chegando.",
			"Zumbi Titan! Ninguém foi capaz de matar um!",
			"Para baixo do escudo! Sir, espere! ",
			" Você não pode pará-lo, senhor. Eu vou cobrir a seu retaguarda. Caia para trás! ",
			"Senhor? Senhor, acorda! Você pode me ouvir? Senhor?"	
		},
		
		new string[] { "Droga, Será que realmente somos os únicos que escaparam?",
			"Senhor, uma base militar abandonada foi encontrado na frente. Estamos salvos!",
			"Excelente.eu posso ajudá-lo a reconstruir tudo!",
			"Veja! Eles estão vindo do sudeste! Por favor, nos proteja!",
			"Este é o único heliporto."
		},
		
		new string[] { "O vírus devastou todo o globo. Veja por si mesmo! ",
			"Por favor, selecione a área da atual missão.",
			"Precisamos saber o que está lá fora. E temos que mostrar que  não estamos de brincadeira.",
			"Matar todos os monstros na área!",
			"Vamos!"
		},	
		
		new string[] { "Matem todos!",
			"Parabéns, senhor. Você passou para o próximo nível!",
			"Clique em 'Proximo' para entrar rapidamente na próxima fase.",
		},	
		new string[] {  "Esta área precisa ser limpa.",
			"Senhor, uma boa notícia! Agora podemos convidar outros oficiais da área para se juntar a nós.",
			"Clique aqui para recrutar um camarada!",
			"É hora de ir!",
		},			
		new string[] { "Este aliado pode aumentar a sua potência e velocidade.",
			"Vai ser difícil escapar disso indo sozinho e confiar em si mesmo.",
			"Clique no ícone do comunicador, em seguida, atire como um louco!",
			"Vamos continuar lutando!",
		},				
		new string[] {
			"É hora de mostrar a eles do que somos feito!",
			"Ah, o médico fez algumas melhorias na base.",
			"Clique no botão \"Base\" para voltar à base. "
		},	
		new string[] { "Senhor, graças a você, nosso laboratório está agora instalado e funcionando.",
			"Vamos entrar!",
			"Cada vez que você ganha um novo material, você pode ver quais dispositivos podem ser desenvolvidos com ele aqui.",
			"Clique em 'Pesquisa' para ver Baluartes de diferentes níveis.",
			"Clique em 'Pesquisa' para desenvolver este baluarte básica!",
			"Aqui podemos ver a quantidade de material comum que temos agora.",
			"Clique em 'Pesquisa' para confirmar.",
		},	
		new string[] { "TO Laboratório está agora de volta à toda capacidade!",
			"Aqui estão os dispositivos que você já desenvolveu.",
			"Estão disponíveis os Pontos de reabastecer.",
			"Esperando à frente há uma criatura que nunca encontramos antes.",
		},				
		new string[] {
			"Temos a apenas alguns cristais. Vamos dar uma olhada em como usá-los."
		},		
		new string[] { "Uau, agora você tem uma mochila para suas armas!",
			"Vamos tentar usar a nossa MP5.",
			"Você está quase lá ...",
			"Uau, seu MP5 foi transformada. Vamos testá-lo!",
		},		
		new string[] { "Sr, um comerciante encontrou nossa base. Se você estiver interessado, você pode ir e dar uma olhada.",
			"Clique no botão \"Base\"",
		},		
		new string[] { "Ei, bonitão. Acabei de abrir minha loja. Eu tenho tudo o que você pode precisar.",
			"Deseja Ver a loja ali?",
		},		
		new string[] { "Bem-vindo à loja. Aqui, você vai encontrar algumas surpresas inesperadas.",
			"Agora, vendemos um total de 12 itens.",
			"De vez em quando, eu vou ir e fazer umas compras.",
			"Claro, você pode atualizar instantaneamente com algumas jóias.",
			"Esta arma parece ótimo! Vamos comprá-lo!",
			"Uau, você fez uma boa escolha! Do que você precisa? ",
		},		
		new string[] {"Agora, vamos dar uma olhada na arma que você acabou de comprar."
		},		
		new string[] {"Vamos equipar a arma que acabou de comprar.",
			"Vamos equipá-lo.",
			"Poderíamos facilmente destruir um pequeno grupo de zumbis com esta arma.",
		}
	};	

	/// <summary>
	/// French main tutorial text in the shared 17-row layout. The « and » guillemets are characters
	/// inside the literals, not C# delimiters, so unlike the ASCII double quote they need no
	/// escaping. The same holds for the apostrophes used throughout, because the literals are
	/// delimited by double quotes.
	/// </summary>
	public static string[][] mainTuto_French = 
	{

		new string[] { "","","","","","","","" },
		
		new string[] { "Entrants ! Un zombies grand groupe a été détecté. Ils sont sur leur chemin, mais nous sommes prêts à combattre, Monsieur le Président !",
			"Système de défense est en ligne ! Nous sommes sûrs pour l'instant.",
			"Mise en garde ! Une grande vague de zombies est entrante.",
			"Titan de Zombie ! Personne n'a été capable de tuer un !",
			"Le bouclier vers le bas ! Monsieur le Président, accrochez-vous! ",
			" vous ne pouvez pas l'arrêter, sir. Je vais couvrir votre retraite. Retomber ! ",
			"Monsieur le Président ? Monsieur le Président, réveillez-vous ! Tu m'entends ? Monsieur le Président ?"	
		},
		
		new string[] { "Zut, Sommes-nous vraiment les seuls qui ont échappé ?",
			"Monsieur le Président, une base militaire abandonnée a été trouvée jusqu'à l'avant. Nous sommes sauvés !",
			"Excellente.je peux vous aider à tout reconstruire !",
			"Coup d'oeil ! Ils viennent de la région du sud-est ! S'il vous plaît, nous protège !",
			"Il s'agit de la seule héliport."
		},
		
		new string[] { "Le virus a ravagé l'ensemble du globe. Voyez par vous-même !",
			"Veuillez sélectionner la zone de la mission actuelle.",
			"Nous devons savoir ce qui est là-bas. Et nous devons faire tout ce qui savoir là-bas que nous ne plaisantons pas.",
			"Claire sur tous les monstres de la région!",
			"Let ' s go!"
		},	
		
		new string[] { "Tuez-les tous!",
			"Félicitations, Monsieur le Président. Vous avez atteint le niveau suivant!",
			"Cliquez sur « Suivant » pour entrer rapidement dans la prochaine étape.",
		},	
		new string[] {  "Cette zone doit être autorisé à sortir.",
			"Monsieur le Président, quelques bonnes nouvelles ! Nous pouvons maintenant inviter autres agents dans la région de venir nous rejoindre.",
			"Cliquez ici pour recruter un camarade!",
			"Il est temps de rentrer !",
		},			
		new string[] { "Cet allié peut augmenter votre puissance et la vitesse.",
			"Ça va être difficile d'échapper à cela en allant seul et en s'appuyant sur vous-même.",
			"Cliquez sur l'icône du communicator, puis tirer comme un fou !",
			"Nous allons poursuivre la lutte !",
		},				
		new string[] {
			"Il est temps de leur montrer de quoi nous sommes faits !",
			"Ah, le médecin a apporté des améliorations à la base.",
			"Cliquez sur le bouton « Base » pour revenir à la base. "
		},	
		new string[] { "Monsieur le Président, Merci à vous, notre laboratoire est maintenant en cours d'exécution.",
			"Let ' s go en !",
			"Chaque fois que vous obtenez un nouveau matériel, vous pouvez voir quels appareils peuvent être développées avec elle ici.",
			"Cliquez sur « Recherche » pour afficher les remparts de différents niveaux.",
			"Cliquez sur « Recherche » pour développer ce rempart de base !",
			"Ici nous pouvons voir combien nous avons désormais de matériel ordinaire.",
			"Cliquez sur « Recherche » pour confirmer.",
		},	
		new string[] { "Le laboratoire est maintenant de retour à pleine capacité !",
			"Voici les appareils que vous avez déjà développé.",
			"Vos Points de ravitaillement disponible.",
			"Bien fait. Attente venir est une créature, nous n'avons jamais rencontré avant."
		},				
		new string[] {
			"Nous avons juste un couple des cristaux. Nous allons jeter un oeil à leur utilisation."
		},		
		new string[] { "Wow, vous avez maintenant un sac à dos pour vos armes !",
			"Nous allons essayer notre MP5.",
			"« « « Vous êtes presque là...",
			"Wow, votre MP5 a été transformé. Let ' s go et essayez-le !",
		},		
		new string[] { "Monsieur, un commerçant trouvé notre base. Si vous êtes intéressé, vous pouvez aller et jetez un coup d'oeil.",
			"Cliquez sur le bouton « Base »",
		},		
		new string[] { "Hé là, beau. J'ai viens d'ouvrir mon magasin. J'ai tout ce que vous pourriez avoir besoin.",
			"Voir le magasin là-bas ?",
		},		
		new string[] { "Bienvenue dans la boutique. Ici, vous trouverez quelques surprises inattendues.",
			"Maintenant, nous vendons un total de 12 points.",
			"Une fois de temps en temps, je vais aller et faire un achat.",
			"Bien sûr, vous pouvez actualiser instantanément avec quelques pierres précieuses.",
			"Cette arme est superbe ! Nous allons l'acheter !",
			"Wow, vous avez fait un bon choix ! Avez-vous besoin d'elle ?",
		},		
		new string[] {"Maintenant, nous allons jeter un oeil à l'arme que vous venez d'acheter."
		},		
		new string[] {"Nous allons équiper l'arme que nous avons juste acheté.",
			"Nous allons équiper.",
			"Nous pourrions facilement prendre sur un petit groupe de zombies avec cette arme.",
		}
	};	
	
	/// <summary>
	/// Italian main tutorial text, the last of the seven main tables. All seven have 17 rows with
	/// identical row lengths, and rows 1 and 8 are the longest at seven steps each. The typographic
	/// quotes around button names such as ricerca are characters in the literal, not escaped ASCII
	/// quotes.
	/// </summary>
	public static string[][] mainTuto_Ita = 
	{
			new string[] { "","","","","","","","" },
		
		new string[] { "entra! Un grande gruppo di aombi è stato individuato. ma dobbiamo essere pronti a combattere, signore!",
			"il sistema difensivo è online. Salviamolo ora!",
			"attenzione! Una grande onda di zombi è dentro.",
			"zombi titani! Nessuno può ucciderli!",
			"Lo scudo è basso!Signore tieni duro!",
			"Non puoi fermarti signore. Coprirò la tua ritirata. Ripiega! ",
			"signore? Si svegli signore! Può sentirmi?signore?"	
		},
		
		new string[] { "accidenti, Siamo soli chi è scappato?",
			"signore è stata trovata una base militare abbandonata più avanti!non tutto è perduto! Siamo salvi",
			"eccellente. posso aiutarti a ricostruire ogni cosa!!",
			"Guarda! Arrivano da su est! Per favore, proteggici!",
			"questo è il solo eliporto!"
		},
		
		new string[] { " Il virus ha danneggiato l'intero globo. Guarda tu stesso!",
			"per favore seleziona l'area della missione corrente.",
			"Dobbiamo sapere chi c'è fuori. E abbiamo bisogno di lasciare chi è fuori conosca i nostri affari.",
			"riordina i mostri dell'area!",
			"andiamo!"
		},	
		new string[] { "uccidili tutti!",
			"congratulazioni, signore. Ha raggiunto il prossimo livello!",
			"premi “prossimo” velocemente per entrare nella prrossia fase.",
		},	
		new string[] {  "quest'area ha bisogno di essere pulita.",
			"Signore, alcune buone notizie! Possiamo invitare nuovi ufficiali ad unirsi a noi.",
			"premi qui per reclutare un compagno!",
			"è tempo di andare!",
		},			
		new string[] { "questo alleato può aumentare la tua potenza e la velocità.",
			"sarà difficile scappare essendo solo e contando su te stesso.",
			"premi l'icona delcomunicatore, poi spara come un pazzo!",
			"lottiamo!",
		},				
		new string[] {
			"e' tempo di mostrare loro cosa sappiamo fare!",
			"ah, il dosttore ha fatto alcuni miglioramenti alla base.",
			"premi il bottone “base” per tornare alla base. "
		},	
		new string[] { "signore, la ringrazio, ora il nostro laboratorio è pronto per essere usato.",
			"andiamo dentro!",
			"ogni volta che prendi nuovi materiali, puoi vedere cosa sviluppi.",
			"premi “ricerca” per vedere i bastioni di altri livelli.",
			"Premi “ricerca” per sviluppare questi bastioni di base!",
			"qui puoi vedere quanti materiali di base hai ora.",
			"premi “ricerca” per confermare.",
		},	
		new string[] { "il laboratorio è a pieno regime!",
			"qui ci sono i mezzi che puoi sviluppare.",
			"i tuoi punti rifornimento disponibili.",
			"ben fatto. Aspettiamo è una crestura che non abbiamo mai incontrato prima."
		},				
		new string[] {
			"abbiamo solo un apio di cristalli. Andiamo a vedere cosa possiamo farci."
		},		
		new string[] { "Wow, ora hai uno zaino per la tue armi!",
			"prova il nostro MP5.",
			"Sei da solo qui…",
			"Wow, il tuo MP5 è stato trasformato. Vai e provalo!",
		},		
		new string[] { "Signore, un commerciante ha trovato la nostra base. Puoi andare e vedere cosa prendere.",
			"premi il bottone “base”",
		},		
		new string[] { "Hey la, bello. Ho aperto il mio negozio. Ho ogni cosa di cui potresti avere bisogno.",
			"Vedi il negozio laggiù?",
		},		
		new string[] { "Benvenuto al negozio. Qui troverai sorprese inaspettate.",
			"ora, vendi un totale di 12 oggetti.",
			"un po ogni volta, andrai a farai un acquisto.",
			"certo, puoi rinfrescare istantaneamente usando alcune gemme.",
			"quest'arma è fantastica! Comprala!",
			"Wow, hai fatto una buona scelta!ne hai bisogno?",
		},		
		new string[] {"Ora, vai a vedere le armi che hai comprato."
		},		
		new string[] {"equipaggia le armi che hai acquiatato.",
			"equipaggialo.",
			"sarà facile prendere un piccolo gruppo di zombi con queste armi.",
		}
	};		

	
	
	/** Small Tutorial **/
	
	public static string[][] smallTuto_Eng = 
	{
		new string[] { "","","","","","","","" }, 
		new string[] { "",
			"",
			"",
			"",
			"",
			"",
			"",
			"" 
		},
		
		new string[] { "A virus has swept over the whole world ",
			"A temporary base like this could provide you with a place to work and rebuild...",
			"After battles, you can collect important materials that can be used to research devices.",
			"Don't forget the mission. You're a soldier, and wiping out the enemy is your goal.",
			"" 
		},
		
		new string[] { "We can't just stay here, waiting to die. ",
			"",
			"Each mission will use War Points.1 War Point will regenerate every 5 minutes.",
			"",
			""
		},		
		new string[] { "",
			"Every time you level up, your attributes, supplies and War Points will improve.",
			"" 
		},	
		new string[] { "",
			"Use different skills to your advantage by inviting players with different abilities.&",
			"",
			"" 
		},				
		new string[] { "",
			"Fight alongside different friends to take advantage of their many different skills.",
			"",
			"",
		},				
		new string[] {
			"",
			"As well as missions, all other features can also be accessed through the base.",
			"" 
		},	
		new string[] { "Materials can be salvaged after battle or purchased in the store.",
			"",
			"",
			"",
			"",
			"",
			"" 
		},	
		new string[] { "You can only deploy devices that have been developed successfully.",
			"",
			"",
			"As you progress through the game, more of the base's functions will become available to you."
		},				
		new string[] {
			""
		},		
		new string[] { "",
			"",
			"",
			"1. Upgrading your weapons will increase your firepower.  &2. Each upgrade will consume Crystals which you can get in missions or in the store.",
		},		
		new string[] { "",
			"," 
		},		
		new string[] { "This girl looks pretty lively!",
			"",
		},		
		new string[] { "1. Any type of item can appear in the store.&2.Even Friend Points can be used to buy items.",
			"",
			"",
			"",
			"",
			"" 
		},		
		new string[] {""
		},		
		new string[] { "Now, there are four different types of weapons. Each weapon has its own characteristics. ",
			"",
			"Fire causes huge damage to lightly armored zombies.",
		}
	};

	
	/// <summary>
	/// German small-tutorial hints. This table has 12 rows, indices 0 to 11, and starts without
	/// all-empty rows. Its first row has four entries, with text only at index 1. The '&amp;' that
	/// ends that entry is the same character GetName writes in place of a newline. In row 6, the
	/// entry at index 3 packs two numbered points into one string, separated by '&amp;'.
	/// </summary>
	public static string[][] smallTuto_German = 
	{
		new string[] { "",
			"Nutze die verschiedenen Fähigkeiten zu Deinem Vorteil, indem Du Spieler mit verschiedenen Attributen und Fähigkeiten einlädst.&",
			"",
			"" 
		},				
		new string[] { "",
			"Kämpfe mit verschiedenen Freunden an Deiner Seite, um den Vorteil ihrer vielfältigen Fähigkeiten zu nutzen.",
			"",
			"",
		},				
		new string[] {
			"",
			"Neben den Missionen können auch alle anderen Features über die Basis aufgerufen werden.",
			"" 
		},	
		new string[] { "Materialien können nach einer Schlacht geborgen oder im Geschäft gekauft werden.",
			"",
			"",
			"",
			"",
			"",
			"" 
		},	
		new string[] { "Du kannst nur Waffen einsetzen, die erfolgreich entwickelt worden sind.",
			"",
			"",
			"Je weiter Du im Spiel aufsteigst, des mehr Funktionen der Basis stehen Dir zur Verfügung."
		},				
		new string[] {
			""
		},		
		new string[] { "",
			"",
			"",
			"1. Durch das Upgrade Deiner Waffen erhöhst Du Deine Feuerkraft.  &2. Jeder Upgrade verbraucht Kristalle, die Du in Missionen oder im Laden bekommen kannst.",
		},		
		new string[] { "",
			"," 
		},		
		new string[] { "Dieses Mädchen schaut hübsch lebhaft aus!",
			"",
		},		
		new string[] { "1. Jede Art Artikel kann im Shop erscheinen.&2. Sogar Freunde-Punkte können zum Kauf genutzt werden.",
			"",
			"",
			"",
			"",
			"" 
		},		
		new string[] {""
		},		
		new string[] { "Jetzt gibt es vier verschiedene Waffentypen. Jede Waffe hat ihre eigene Charakteristik.  ",
			"",
			"Feuer verursacht an leicht gepanzerten Zombies große Schäden."
		}
	};
	
	/// <summary>
	/// Russian small-tutorial hints in 17 rows. Rows 0 and 1 are eight empty strings each, so the
	/// first row with text is row 2. From row 2 on, each row has as many entries as the same row of
	/// the main tables, so a group and step pair used for a main line can also look up its hint
	/// here. An empty string at that position means the step has no hint.
	/// </summary>
	public static string[][] smallTuto_Russian = 
	{
		new string[] { "","","","","","","","" }, 
		new string[] { "",
			"",
			"",
			"",
			"",
			"",
			"",
			"" 
		},
		
		new string[] { "Вирус поглатил весь мир ",
			"Временная база, на подобии этой, может предоставить вам место для работы и восстановления ...",
			"After battles, you can collect important materials that can be used to research devices.",
			"Не забывайте о миссии. Вы - солдат, и уничтожить врага ваша цель.",
			"" 
		},
		
		new string[] { "Мы не можем просто остаться здесь, ожидая смерти. ",
			"",
			"Каждая миссия будет использовать Очки Войны. Очки Войны восстанавливаются каждые 5 минут.",
			"",
			""
		},		
		new string[] { "",
			"Каждый раз, когда ваш уровень повышается, ваши атрибуты, материалы и Очки Войны улучшаются.",
			"" 
		},	
		new string[] { "",
			"Используйте различные навыки в ваших интересах, приглашая игроков с разными атрибутами и способностями.&",
			"",
			"" 
		},				
		new string[] { "",
			"Сражайтесь одновременно с несколькими друзьями и пользуйтесь их навыками.",
			"",
			"",
		},				
		new string[] {
			"",
			"Так же, как и миссии, все остальные функции также могут быть доступны через базу.",
			"" 
		},	
		new string[] { " Материалы могут быть собраны после боя или приобрести в магазине.",
			"",
			"",
			"",
			"",
			"",
			"" 
		},	
		new string[] { "Вы можете разместить только те устройства, которые были успешно разработаны.",
			"",
			"",
			"По мере прохождения игры, все больше базовых функций будут доступны для вас."
		},				
		new string[] {
			""
		},		
		new string[] { "",
			"",
			"",
			"1. Модернизация вашего оружия увеличит его огневую мощь.  &2. Each upgrade will consume Crystals which you can get in missions or in the store.",
		},		
		new string[] { "",
			"," 
		},		
		new string[] { "Эта девушка выглядит довольно веселой!",
			"",
		},		
		new string[] { "1. любая позиция может появиться в магазине.&2.Даже Очками Друга можно купить любые позиции.",
			"",
			"",
			"",
			"",
			"" 
		},		
		new string[] {""
		},		
		new string[] { "Теперь есть четыре различных видов оружия. Каждое оружие имеет свои особенности. ",
			"",
			"Огонь вызывает огромный ущерб легкобронированным зомби."
		}
	};
	
	/// <summary>
	/// Spanish small-tutorial hints, laid out like the Russian table. Row 1 has eight entries,
	/// while row 1 of each main table has seven. Index 7 therefore exists in this row but not in
	/// the matching main row, and a loop bounded by one row's length may overrun the other.
	/// </summary>
	public static string[][] smallTuto_Spanish = 
	{
		new string[] { "","","","","","","","" }, 
		new string[] { "",
			"",
			"",
			"",
			"",
			"",
			"",
			"" 
		},
		
		new string[] { "Un virus se ha extendido por todo el mundo ",
			"Una base temporal como esta podría ofrecerte un lugar para trabajar y reconstruir ...",
			"After battles, you can collect important materials that can be used to research devices.",
			"No te olvides de la misión. Eres un soldado, y acabar con el enemigo es tu meta.",
			"" 
		},
		
		new string[] { "No podemos quedarnos aquí, esperando la muerte. ",
			"",
			"Cada misión utilizará Puntos de Guerra. 1 Punto de Guerra se regenerará cada 5 minutos.",
			"",
			""
		},		
		new string[] { "",
			"Cada vez que subas de nivel,tsus atributos, suministros y Puntos Guerra mejorarán.",
			"" 
		},	
		new string[] { "",
			"Utilice diferentes habilidades a su ventaja invitando jugadores con diferentes atributos y habilidades.&",
			"",
			"" 
		},				
		new string[] { "",
			"Pelea junto a diferentes amigos para tomar ventaja de sus habilidades diferentes.",
			"",
			"",
		},				
		new string[] {
			"",
			"Además de las misiones, todas las otras características también se pueden acceder a través de la base.",
			"" 
		},	
		new string[] { "Los materiales se pueden recolectar después de la batalla o comprarlos en la tienda. ",
			"",
			"",
			"",
			"",
			"",
			"" 
		},	
		new string[] { "Sólo puede desplegar los dispositivos que se hayan desarrollado con éxito.",
			"",
			"",
			"A medida que progresas en el juego, más de las funciones de la base estarán disponibles."
		},				
		new string[] {
			""
		},		
		new string[] { "",
			"",
			"",
			"1. Upgrading your weapons will increase your firepower.  &2. Each upgrade will consume Crystals which you can get in missions or in the store.",
		},		
		new string[] { "",
			"," 
		},		
		new string[] { "¡Esta chica se ve muy animada!",
			"",
		},		
		new string[] { "1. Any type of item can appear in the store.&2.Even Friend Points can be used to buy items.",
			"",
			"",
			"",
			"",
			"" 
		},		
		new string[] {""
		},		
		new string[] { "Now, there are four different types of weapons. Each weapon has its own characteristics. ",
			"",
			"El fuego causa enormes daños a los zombis ligeramente blindados."
		}
	};
	
	/// <summary>
	/// Portuguese small-tutorial hints in the same 17-row layout. Most entries are empty. Row 8,
	/// for instance, has seven slots but text only at index 0, so a reader of this table should
	/// expect the empty string at most positions and test for it before showing anything.
	/// </summary>
	public static string[][] smallTuto_Port = 
	{
		new string[] { "","","","","","","","" }, 
		new string[] { "",
			"",
			"",
			"",
			"",
			"",
			"",
			"" 
		},
		
		new string[] { "Um vírus se espalhou por todo o mundo ",
			"Uma base temporária como este poderia lhe fornecer um lugar para trabalhar e reconstruir ...",
			"After battles, you can collect important materials that can be used to research devices.",
			"Não se esqueça da missão. Você é um soldado, e aniquilar o inimigo é o seu objetivo.",
			"" 
		},
		
		new string[] { "Não podemos ficar aqui, esperando para morrer. ",
			"",
			"Cada missão vai usar Pontos de Guerra. 1 Pontos Guerras irão regenerar a cada 5 minutos.",
			"",
			""
		},		
		new string[] { "",
			"Cada vez que você subir de nível, seus atributos, suprimentos e Pontos Guerra vão melhorar.",
			"" 
		},	
		new string[] { "",
			"Use diferentes habilidades para a sua vantagem, convidando os jogadores com diferentes atributos e habilidades.&",
			"",
			"" 
		},				
		new string[] { "",
			"Lute ao lado de diversos amigos para tirar proveito de suas muitas diferentes habilidades.",
			"",
			"",
		},				
		new string[] {
			"",
			"Assim como as missões, todas as outras funções também podem ser acessados através da base.",
			"" 
		},	
		new string[] { "Os materiais podem ser recuperados após a batalha ou comprados na loja.",
			"",
			"",
			"",
			"",
			"",
			"" 
		},	
		new string[] { "Você só pode implantar dispositivos que foram desenvolvidos com sucesso.",
			"",
			"",
			"À medida que você avança no jogo, mais funções  estarão disponível para você na base."
		},				
		new string[] {
			""
		},		
		new string[] { "",
			"",
			"",
			"1. Atualizar suas armas irá aumentar o seu poder de fogo.  &2. Each upgrade will consume Crystals which you can get in missions or in the store.",
		},		
		new string[] { "",
			"," 
		},		
		new string[] { "Essa menina parece muito animada!",
			"",
		},		
		new string[] { "1. qualquer tipo de item pode aparecer na loja.&2.Até mesmo pontos de amigos podem ser usados \u200B\u200Bpara comprar itens.",
			"",
			"",
			"",
			"",
			"" 
		},		
		new string[] {""
		},		
		new string[] { "Agora, existem quatro tipos diferentes de armas. Cada arma tem suas próprias características. ",
			"",
			"Incêndio provoca enormes danos a zumbis levemente armados."
		}
	};
	
	/// <summary>
	/// French small-tutorial hints in the 17-row layout. Numbered tips are stored as one string,
	/// with '&amp;' placed before each later number, as at row 11 index 3 and row 14 index 0. A
	/// single slot can therefore carry several points, which are separated at the '&amp;'.
	/// </summary>
	public static string[][] smallTuto_French = 
	{
		new string[] { "","","","","","","","" }, 
		new string[] { "",
			"",
			"",
			"",
			"",
			"",
			"",
			"" 
		},
		
		new string[] { "Un virus a déferlé sur le monde entier ",
			"Une base temporaire comme celui-ci pourrait vous fournir un lieu de travail et de la reconstruire...",
			"Après les combats, vous pouvez collecter des matières importantes pouvant servir à la recherche de périphériques.",
			"N'oubliez pas la mission. Vous êtes un soldat, et anéantir l'ennemi est votre objectif.",
			"" 
		},
		
		new string[] { "Nous ne pouvons pas rester ici, juste en attente de mourir.",
			"",
			"Chaque mission utilisera Points de guerre.1 Point de guerre se régénéreront toutes les 5 minutes.",
			"",
			""
		},		
		new string[] { "",
			"Chaque fois que vous montez de niveau, vos attributs, les fournitures et les Points de guerre améliorera.",
			"" 
		},	
		new string[] { "",
			"Utiliser des compétences différentes à votre avantage en invitant les joueurs avec des capacités et des attributs différents.&",
			"",
			"" 
		},				
		new string[] { "",
			"lutter aux côtés de différents amis de profiter de leurs nombreuses compétences différentes.",
			"",
			"",
		},				
		new string[] {
			"",
			"ainsi que des missions, toutes les autres fonctionnalités sont également accessibles par le biais de la base.",
			"" 
		},	
		new string[] { "Matériaux peuvent être récupérés après la bataille ou achetés dans le magasin.",
			"",
			"",
			"",
			"",
			"",
			"" 
		},	
		new string[] { "vous pouvez déployer uniquement les dispositifs qui ont été développés avec succès.",
			"",
			"",
			"Comme vous progressez dans le jeu, en plus des fonctions de la base deviendra disponible pour vous."
		},				
		new string[] {
			""
		},		
		new string[] { "",
			"",
			"",
			"1. la mise à niveau de vos armes permettra d'augmenter votre puissance de feu.  &2. Chaque mise à jour consommera cristaux que vous pouvez obtenir dans les missions ou dans le magasin.",
		},		
		new string[] { "",
			"," 
		},		
		new string[] { "Cette fille ressemble assez animée !",
			"",
		},		
		new string[] { "1. n'importe quel type d'élément peut apparaître dans le magasin.&2. Même un ami Points peuvent être utilisés pour acheter des articles.",
			"",
			"",
			"",
			"",
			"" 
		},		
		new string[] {""
		},		
		new string[] { "Maintenant, il existe quatre différents types d'armes. Chaque arme possède ses caractéristiques propres. ",
			"",
			"Feu provoque des dégâts énormes aux zombies légèrement blindés."
		}
	};
	
	/// <summary>
	/// Italian small-tutorial hints: 12 rows, indices 0 to 11, with the same row lengths in the
	/// same order as smallTuto_German. Any group and step index that is valid in one of these two
	/// tables is also valid in the other.
	/// </summary>
	public static string[][] smallTuto_Ita = 
	{
		new string[] { "",
			"usa le tue capacità per avvvantaggirti dall'invitare altri giocatori con altre caratteristiche ed abilità.&",
			"",
			"" 
		},				
		new string[] { "",
			"combatti al fianco di amici diversi per avvantaggiarti delle loro diverse abilità.",
			"",
			"",
		},				
		new string[] {
			"",
			"in aggiunta alla missione, tutte le caratteristiche sono disponibili alla base.",
			"" 
		},	
		new string[] { "i materiali possono essere recuperati dopo la battaglia o comprati nel negozio.",
			"",
			"",
			"",
			"",
			"",
			"" 
		},	
		new string[] { "puoi sviluppare solo dispositivi che possono essere sviluppati con successo.",
			"",
			"",
			"il numero di dispositivi che puoi sviluppare è limitato dai tuoi punti rifornimento."
		},				
		new string[] {
			""
		},		
		new string[] { "",
			"",
			"",
			"1. Upgrading your weapons will increase your firepower.  &2. Each upgrade will consume Crystals which you can get in missions or in the store.",
		},		
		new string[] { "",
			"," 
		},		
		new string[] { "questa ragazza è vivace!",
			"",
		},		
		new string[] { "1. Any type of item can appear in the store.&2.Even Friend Points can be used to buy items.",
			"",
			"",
			"",
			"",
			"" 
		},		
		new string[] {""
		},		
		new string[] { "ora, ci sono quattro tipi di armi. ogni arma ha le proprie caratteristiche. ",
			"",
			"il fuoco causa grandi danni algi zombi corazzati leggeri."
		}
	};
	
	/// <summary>
	/// Builds C# source for a class named TextNames followed by the language name, deriving from
	/// TextNames, whose constructor assigns one member per data row of the Names resource for lang.
	/// It writes that source into the project's Assets folder. For SystemLanguage.German it reads
	/// Data/DataSettings/German/Names from a Resources folder and writes
	/// Assets/Scripts/Data/Names/TextNamesGerman.cs. It uses System.IO with a project-relative
	/// path, so it only makes sense where the project folder is on disk.
	/// </summary>
	public static void GenerateNames(SystemLanguage lang){
		// The enum's name supplies the class name suffix, and the same lang.ToString() supplies
		// the file name below, so the class and its file always share one name; for example,
		// SystemLanguage.English gives TextNamesEnglish.
		string str="TextNames" + lang.ToString(); 
		// Collects the whole generated file. The class header and the constructor header are added
		// first and closed only after the loop, so every statement GetName returns lands inside
		// the constructor body.
		string text="";
		text+="public class "+str + " : TextNames{\n";
		text+="public "+ str+"(){\n";
		// Resources.Load takes the path without a file extension and returns null when no asset
		// exists there. The as-cast also gives null when the asset found is not a TextAsset. The
		// enum is joined to the path by its name, for example Data/DataSettings/French/Names.
		TextAsset dataFile=Resources.Load("Data/DataSettings/"+lang +"/Names") as TextAsset;

		// When the asset is missing, the loop is skipped but the file is still written. The result
		// is a class whose constructor is empty, and it replaces any earlier generated file for
		// that language.
		if(dataFile!=null){
			// TextAsset.ToString returns the asset's text content, which is split into lines next.
			string s=dataFile.ToString();
			// Splitting on the line feed alone leaves a carriage return at the end of each line of
			// a CRLF file, which is removed from the value below. A file that ends with a newline
			// also yields an empty last element.
			string[] names=s.Split('\n');
			// Starts at 1, so the first line of the file never produces a statement; a header row
			// there is skipped.
			for(int i=1;i<names.Length;i++){
				// A line containing &&end anywhere stops the scan, and that line and all later
				// lines are ignored. Every line before the marker must contain a tab, because
				// words[1] is read without a check. An empty line has only one element after the
				// split and throws IndexOutOfRangeException. That includes the empty element that
				// follows a final newline when no marker comes first. The exception aborts the
				// method before anything is written.
				if(names[i].Contains("&&end")) 
					break;
				// Columns are tab-separated: column 0 is the member name and column 1 is the
				// value, and any further columns are ignored. A tab inside a value would cut the
				// value at that tab.
				string[] words=names[i].Split('\t');
				// On a line with exactly two columns, column 1 is the last one and carries
				// whatever trails the line, so only the value is cleaned; the name in column 0 is
				// used as it is.
				string str2=words[1].Replace("\n","");
				// Removes the carriage return that CRLF files leave at the end of the value.
				// GetName does not escape it, and a raw line break inside a regular string literal
				// would stop the generated file from compiling.
				str2=str2.Replace("\r","");
				// GetName upper-cases the name and picks the literal form from its suffix. Each
				// result ends with a semicolon and a newline, so the statements stack one per line
				// in the constructor.
				string str1=TextSettings.GetName(words[0],str2);
				text=text+str1;
			}
		}
		// Closes the constructor and then the class, matching the two opening braces added before
		// the loop.
		text+="\n  }\n}";

		
		// FileMode.Create creates the file or truncates an existing one, so each run fully
		// replaces the previous output. The Assets/Scripts/Data/Names directory must already
		// exist, or the constructor throws DirectoryNotFoundException. The relative path resolves
		// against the process working directory, which in the Unity editor is the project folder.
		FileStream f = new FileStream("Assets/Scripts/Data/Names/" +"TextNames"+lang.ToString()+".cs",FileMode.Create);
		// A StreamWriter built without an encoding argument writes UTF-8 without a byte-order
		// mark, so non-ASCII text in the values is stored in the generated file as UTF-8.
		StreamWriter sw = new StreamWriter(f);
		sw.Write(text);
		// Closing the writer flushes its buffered text into the file; without this step the end of
		// the generated source could be missing from disk.
		sw.Close();
		f.Close();
		// Logs the full generated source as a warning, so the Unity console shows exactly what
		// went into the file.
		Debug.LogWarning("write ok!" +text);
	}
	
	/// <summary>
	/// Turns one Names row into a C# assignment statement that ends with a semicolon and a newline.
	/// The suffix of the upper-cased name picks the form. ARRAY gives a one-dimensional string
	/// array, ARRAYLIST gives a jagged array whose body is copied from the value as code, and any
	/// other name gives a single string. ARRAYLIST does not end with ARRAY, so the first test never
	/// catches those names and the two tests do not compete.
	/// </summary>
	static string GetName(string paramName,string text)
	{
		// Upper-casing happens before the suffix tests, so the table may write the suffix in any
		// case: tips_array and Tips_Array both become TIPS_ARRAY and take the array path. The
		// generated statement uses the upper-cased name, so the member it assigns must be spelled
		// in capitals for the output to compile.
		paramName=paramName.ToUpper();
		// Any line feed would turn into '&'. Values passed in by GenerateNames have already lost
		// their line feeds, so their text passes through unchanged. An '&' typed in the table is
		// also kept as it is.
		text=text.Replace("\n","&");
		// Trim applies only to this test. The returned statement uses paramName untrimmed, and
		// spaces around an identifier are just whitespace in C#.
		if(paramName.Trim().EndsWith("ARRAY")||paramName.EndsWith("array")){
			// '#' separates array elements. For example, the text a#b becomes "a",\n"b", which the
			// surrounding braces turn into new string[]{"a",\n"b"}. A '\' or '"' in the table is
			// escaped first, so it stays text in the literal.
			text=text.Replace("\\","\\\\").Replace("\"","\\\"").Replace("#","\",\n\"");


			// An empty value still gives one element, the empty string. A trailing '#' adds an
			// empty last element, so the generated array always has one more element than the
			// value has '#' characters.
			return paramName+" = new string[]{\""+text+"\"};\n";
		}
		else if(paramName.Trim().EndsWith("ARRAYLIST")||paramName.EndsWith("arrayList")){


			// The value is pasted in with no quoting or escaping, so the table cell must itself be
			// valid C# for the outer array's elements, for example new string[]{"a"},new
			// string[]{"b","c"}. A '#' here is not turned into element separators, and a stray
			// quote goes into the generated code as it is.
			return paramName+" = new string[][]{"+text+"};\n";
			
		}
		// A plain name gives a single string literal, for example NAME = "text";. The text is
		// escaped, just as in the array case.
		return paramName+" = \""+text.Replace("\\","\\\\").Replace("\"","\\\"")+"\";\n";
	}
}
