// Strongly typed access to LocalizableResources.resx, in the form ResXFileCodeGenerator writes.
using System.Globalization;
using System.Resources;

namespace Allabex.ApplicationUpdate.Reloader
{
    internal class LocalizableResources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Allabex.ApplicationUpdate.Reloader.LocalizableResources", typeof(LocalizableResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ID_процесса_приложения_d9 => ResourceManager.GetString("ID_процесса_приложения_d9", Culture);
        internal static string UPD_UNKNOWNERROR__27 => ResourceManager.GetString("UPD_UNKNOWNERROR__27", Culture);
        internal static string _0__Невозможно_удалить____1__fd => ResourceManager.GetString("_0__Невозможно_удалить____1__fd", Culture);
        internal static string _UPD_UNKNOWNERROR__0___16 => ResourceManager.GetString("_UPD_UNKNOWNERROR__0___16", Culture);
        internal static string _____Откат_завершен__b5 => ResourceManager.GetString("_____Откат_завершен__b5", Culture);
        internal static string _____Откат_завершен_с_ошибкой__b6 => ResourceManager.GetString("_____Откат_завершен_с_ошибкой__b6", Culture);
        internal static string _____Приложение_восстановлено__3f => ResourceManager.GetString("_____Приложение_восстановлено__3f", Culture);
        internal static string ____Архив_создан__f6 => ResourceManager.GetString("____Архив_создан__f6", Culture);
        internal static string ____Приложение_закрыто__5c => ResourceManager.GetString("____Приложение_закрыто__5c", Culture);
        internal static string ___Запуск_приложения_____24 => ResourceManager.GetString("___Запуск_приложения_____24", Culture);
        internal static string ___Обновление_файлов____f1 => ResourceManager.GetString("___Обновление_файлов____f1", Culture);
        internal static string ___Откат_обновления____1b => ResourceManager.GetString("___Откат_обновления____1b", Culture);
        internal static string ___Создаем_бекап____95 => ResourceManager.GetString("___Создаем_бекап____95", Culture);
        internal static string ___Создание_архива____38 => ResourceManager.GetString("___Создание_архива____38", Culture);
        internal static string ___Создание_архива__размер_помещаемых_файлов____0______37 => ResourceManager.GetString("___Создание_архива__размер_помещаемых_файлов____0______37", Culture);
        internal static string _Восстановлен__91 => ResourceManager.GetString("_Восстановлен__91", Culture);
        internal static string _Добавлен__f9 => ResourceManager.GetString("_Добавлен__f9", Culture);
        internal static string _Занят__0f => ResourceManager.GetString("_Занят__0f", Culture);
        internal static string _Нет_доступа__17 => ResourceManager.GetString("_Нет_доступа__17", Culture);
        internal static string _Обновлен__24 => ResourceManager.GetString("_Обновлен__24", Culture);
        internal static string _Удален__b0 => ResourceManager.GetString("_Удален__b0", Culture);
        internal static string Аргументы_командной_строки_6c => ResourceManager.GetString("Аргументы_командной_строки_6c", Culture);
        internal static string Архив_37 => ResourceManager.GetString("Архив_37", Culture);
        internal static string Архив_создан__4d => ResourceManager.GetString("Архив_создан__4d", Culture);
        internal static string Архив_удален_a3 => ResourceManager.GetString("Архив_удален_a3", Culture);
        internal static string Базовая_версия_dd => ResourceManager.GetString("Базовая_версия_dd", Culture);
        internal static string Будущая_версия_e4 => ResourceManager.GetString("Будущая_версия_e4", Culture);
        internal static string Восстановление_архива_ce => ResourceManager.GetString("Восстановление_архива_ce", Culture);
        internal static string Восстановление_из_архива_без_обновления_87 => ResourceManager.GetString("Восстановление_из_архива_без_обновления_87", Culture);
        internal static string Восстановление_из_бэкапа_54 => ResourceManager.GetString("Восстановление_из_бэкапа_54", Culture);
        internal static string Входные_параметры_для_Reloader__24 => ResourceManager.GetString("Входные_параметры_для_Reloader__24", Culture);
        internal static string Для_завершения_обновления_необходимо_установить_версию__NET_Framework_4_7_2__Обратитесь_к_администратору__04 => ResourceManager.GetString("Для_завершения_обновления_необходимо_установить_версию__NET_Framework_4_7_2__Обратитесь_к_администратору__04", Culture);
        internal static string Загружен__c5 => ResourceManager.GetString("Загружен__c5", Culture);
        internal static string Закрытие_приложения____fc => ResourceManager.GetString("Закрытие_приложения____fc", Culture);
        internal static string Запуск_обновленного_приложения__e9 => ResourceManager.GetString("Запуск_обновленного_приложения__e9", Culture);
        internal static string Запуск_приложения____bf => ResourceManager.GetString("Запуск_приложения____bf", Culture);
        internal static string Имя_приложения_2d => ResourceManager.GetString("Имя_приложения_2d", Culture);
        internal static string Использование_внещних_аккаунтов_47 => ResourceManager.GetString("Использование_внещних_аккаунтов_47", Culture);
        internal static string Модуль_обновления_5f => ResourceManager.GetString("Модуль_обновления_5f", Culture);
        internal static string Не_удалось_восстановить_update_config_41 => ResourceManager.GetString("Не_удалось_восстановить_update_config_41", Culture);
        internal static string Не_удалось_восстановить_из_бэкапа_a1 => ResourceManager.GetString("Не_удалось_восстановить_из_бэкапа_a1", Culture);
        internal static string Не_удалось_определить_версию_framework_файла__1d => ResourceManager.GetString("Не_удалось_определить_версию_framework_файла__1d", Culture);
        internal static string Не_удалось_удалить_директорию__0__40 => ResourceManager.GetString("Не_удалось_удалить_директорию__0__40", Culture);
        internal static string Не_установлен__f7 => ResourceManager.GetString("Не_установлен__f7", Culture);
        internal static string Неверно_указаны_входные_параметры__0_Отсутствуют_входные_параметры_1d => ResourceManager.GetString("Неверно_указаны_входные_параметры__0_Отсутствуют_входные_параметры_1d", Culture);
        internal static string Новые_файлы__fc => ResourceManager.GetString("Новые_файлы__fc", Culture);
        internal static string Обновление_81 => ResourceManager.GetString("Обновление_81", Culture);
        internal static string Обновление_архивной_версии_до_версии_5e => ResourceManager.GetString("Обновление_архивной_версии_до_версии_5e", Culture);
        internal static string Обновление_невозможно__так_как_приложение_еще_работает__9a => ResourceManager.GetString("Обновление_невозможно__так_как_приложение_еще_работает__9a", Culture);
        internal static string Обновление_файлов_завершено__a5 => ResourceManager.GetString("Обновление_файлов_завершено__a5", Culture);
        internal static string Обновленные_файлы__09 => ResourceManager.GetString("Обновленные_файлы__09", Culture);
        internal static string Обновляем_файлы____f4 => ResourceManager.GetString("Обновляем_файлы____f4", Culture);
        internal static string Откат_не_возможен__Отсутствуют_архивные_версии__a6 => ResourceManager.GetString("Откат_не_возможен__Отсутствуют_архивные_версии__a6", Culture);
        internal static string Откат_приложения_ea => ResourceManager.GetString("Откат_приложения_ea", Culture);
        internal static string Откат_произведен_с_ошибкой__33 => ResourceManager.GetString("Откат_произведен_с_ошибкой__33", Culture);
        internal static string Откат_произведен_успешно__fc => ResourceManager.GetString("Откат_произведен_успешно__fc", Culture);
        internal static string Отмена_установки__1c => ResourceManager.GetString("Отмена_установки__1c", Culture);
        internal static string Отсутствует_исполняемый_файл__Запуск_обновленного_приложения__1e => ResourceManager.GetString("Отсутствует_исполняемый_файл__Запуск_обновленного_приложения__1e", Culture);
        internal static string Ошибка_72 => ResourceManager.GetString("Ошибка_72", Culture);
        internal static string Ошибка__0__при_закрытии__regdll_bat___ab => ResourceManager.GetString("Ошибка__0__при_закрытии__regdll_bat___ab", Culture);
        internal static string Ошибка_обновления_a2 => ResourceManager.GetString("Ошибка_обновления_a2", Culture);
        internal static string Ошибка_обработчика_завершения_процеса__ea => ResourceManager.GetString("Ошибка_обработчика_завершения_процеса__ea", Culture);
        internal static string Ошибка_при_завершении_работы_приложения_c0 => ResourceManager.GetString("Ошибка_при_завершении_работы_приложения_c0", Culture);
        internal static string Ошибка_при_закрытии_основного_приложения_25 => ResourceManager.GetString("Ошибка_при_закрытии_основного_приложения_25", Culture);
        internal static string Ошибка_при_запуске_приложения_78 => ResourceManager.GetString("Ошибка_при_запуске_приложения_78", Culture);
        internal static string Ошибка_при_инициализации_логера_06 => ResourceManager.GetString("Ошибка_при_инициализации_логера_06", Culture);
        internal static string Ошибка_при_откате_архива__dc => ResourceManager.GetString("Ошибка_при_откате_архива__dc", Culture);
        internal static string Ошибка_при_откате_приложения_69 => ResourceManager.GetString("Ошибка_при_откате_приложения_69", Culture);
        internal static string Ошибка_при_очистки_директории_72 => ResourceManager.GetString("Ошибка_при_очистки_директории_72", Culture);
        internal static string Ошибка_при_переименовании_архива__1b => ResourceManager.GetString("Ошибка_при_переименовании_архива__1b", Culture);
        internal static string Ошибка_при_получении_пути_к_последней_архивной_версии_для_текущей_версии_базы_43 => ResourceManager.GetString("Ошибка_при_получении_пути_к_последней_архивной_версии_для_текущей_версии_базы_43", Culture);
        internal static string Ошибка_при_работе_с_конфиг_файлами__6f => ResourceManager.GetString("Ошибка_при_работе_с_конфиг_файлами__6f", Culture);
        internal static string Ошибка_при_работе_с_папкой_profile_e5 => ResourceManager.GetString("Ошибка_при_работе_с_папкой_profile_e5", Culture);
        internal static string Ошибка_при_регистрации_библиотек__2c => ResourceManager.GetString("Ошибка_при_регистрации_библиотек__2c", Culture);
        internal static string Ошибка_при_сборке_приложения_29 => ResourceManager.GetString("Ошибка_при_сборке_приложения_29", Culture);
        internal static string Ошибка_при_сканировании_директории_a0 => ResourceManager.GetString("Ошибка_при_сканировании_директории_a0", Culture);
        internal static string Ошибка_при_создании_архива__51 => ResourceManager.GetString("Ошибка_при_создании_архива__51", Culture);
        internal static string Ошибка_при_создании_отчета_об_обновляемых_файлах_da => ResourceManager.GetString("Ошибка_при_создании_отчета_об_обновляемых_файлах_da", Culture);
        internal static string Ошибка_при_сортировки_версий_63 => ResourceManager.GetString("Ошибка_при_сортировки_версий_63", Culture);
        internal static string Ошибка_при_сравнении_List_UpdateItemInfo__1f => ResourceManager.GetString("Ошибка_при_сравнении_List_UpdateItemInfo__1f", Culture);
        internal static string Ошибка_при_сравнении_массивов__76 => ResourceManager.GetString("Ошибка_при_сравнении_массивов__76", Culture);
        internal static string Ошибка_при_удалении_директории_20 => ResourceManager.GetString("Ошибка_при_удалении_директории_20", Culture);
        internal static string Ошибка_при_удалении_старой_версии__e0 => ResourceManager.GetString("Ошибка_при_удалении_старой_версии__e0", Culture);
        internal static string Предыдущая_версия_bf => ResourceManager.GetString("Предыдущая_версия_bf", Culture);
        internal static string Приложение_закрыто_f8 => ResourceManager.GetString("Приложение_закрыто_f8", Culture);
        internal static string Проверка_наличия_38 => ResourceManager.GetString("Проверка_наличия_38", Culture);
        internal static string Псевдоним_28 => ResourceManager.GetString("Псевдоним_28", Culture);
        internal static string Путь_к_каталогу_для_загружаемых_файлов_f2 => ResourceManager.GetString("Путь_к_каталогу_для_загружаемых_файлов_f2", Culture);
        internal static string Путь_к_настройкам_пользователя_a2 => ResourceManager.GetString("Путь_к_настройкам_пользователя_a2", Culture);
        internal static string Путь_к_общим_настройкам_55 => ResourceManager.GetString("Путь_к_общим_настройкам_55", Culture);
        internal static string Путь_к_стартовому_каталогу_59 => ResourceManager.GetString("Путь_к_стартовому_каталогу_59", Culture);
        internal static string Режим_обновления_32 => ResourceManager.GetString("Режим_обновления_32", Culture);
        internal static string Текущая_версия_97 => ResourceManager.GetString("Текущая_версия_97", Culture);
        internal static string Удаленные_файлы__9b => ResourceManager.GetString("Удаленные_файлы__9b", Culture);
        internal static string Удаляем_директорию_b7 => ResourceManager.GetString("Удаляем_директорию_b7", Culture);
        internal static string Установка____8a => ResourceManager.GetString("Установка____8a", Culture);
        internal static string Установлен__96 => ResourceManager.GetString("Установлен__96", Culture);
    }
}
