/*
 * Plain holder of user fields, filled from PlayerPrefs keys of the same names.
 */
namespace CalteZa
{
    //用户数据 由原生应用传入
    public class CommuncationModel
    {
        public string key_birthday;
        public int key_gender;
        public string key_nickname;
        public int key_type;
        public int key_xingzuo_index;
    }
}
